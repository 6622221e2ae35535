/*
 * Flag that ShootingAttackAbilitySystem's trigger and Filter require on an ability entity.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class ShootingAttackAbility : IComponent { }
}
