/*
 * Data-free Boss-context Entitas component, read only as present or absent.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack1Ability : IComponent { }
}
