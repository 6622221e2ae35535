/*
 * Data-free Boss-context marker component, used purely as a presence flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack6Ability : IComponent { }
}
