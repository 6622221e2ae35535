/*
 * Boss-context component without data; having it or not is the whole meaning.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyEndEmitEffectsAbility : IComponent { }
}
