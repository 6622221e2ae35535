/*
 * Flag that PlayAbilitySystem requires before handing an ability's Index to the Conductor.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class PlayAbility : IComponent { }
}
