/*
 * Field-less Boss-context component; Entitas generates a boolean flag for it.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyAttackAbility : IComponent { }
}
