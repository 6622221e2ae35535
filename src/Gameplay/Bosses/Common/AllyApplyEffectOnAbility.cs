/*
 * Data-free Entitas component in the Boss context, used purely as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyApplyEffectOnAbility : IComponent { }
}
