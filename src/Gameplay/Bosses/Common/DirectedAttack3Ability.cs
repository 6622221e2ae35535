/*
 * Field-less Entitas component in the Boss context, acting as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack3Ability : IComponent { }
}
