/*
 * Entitas component holding one AttackProjectileParams value, registered in the Attack, Game and
 * Boss contexts.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  [Game]
  [Boss]
  public class AttackProjectile : IComponent
  {
    public AttackProjectileParams Value;
  }
}
