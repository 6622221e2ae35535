/*
 * Field-less Boss-context component; its presence alone acts as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class EndEmitEffectsAbility : IComponent { }
}
