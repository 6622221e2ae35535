/*
 * Entitas component, registered only in the Boss context, that holds one AttackSettings value.
 */
using CodeBase.Gameplay.BehaviourModules.Common;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Boss]
  public class AttackSettingsComponent : IComponent
  {
    public AttackSettings Value;
  }
}
