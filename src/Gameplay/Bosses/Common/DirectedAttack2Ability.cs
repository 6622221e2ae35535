/*
 * Boss-context marker component with no fields, used as a boolean flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack2Ability : IComponent { }
}
