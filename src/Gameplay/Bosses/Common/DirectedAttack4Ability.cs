/*
 * Boss-context component without data; having it or not is its meaning.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class DirectedAttack4Ability : IComponent { }
}
