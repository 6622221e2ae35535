/*
 * Boss-context component wrapping one EmitParams value for an ability entity.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class EmitParamsComponent : IComponent {
    public EmitParams Value;
  }
}
