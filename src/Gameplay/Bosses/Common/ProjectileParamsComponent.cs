/*
 * Boss-context component wrapping one TossProjectileParams value for an ability entity.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class ProjectileParamsComponent : IComponent {
    public TossProjectileParams Value;
  }
}
