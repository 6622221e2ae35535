/*
 * Field-less Boss-context component, so Entitas generates a flag for it.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack5Ability : IComponent { }
}
