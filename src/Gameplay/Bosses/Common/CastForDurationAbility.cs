/*
 * Flag that CastForDurationAbilitySystem requires on an ability before copying its cast data.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class CastForDurationAbility : IComponent { }
}
