/*
 * Field-less component in the Attack, Game and Boss contexts, so Entitas treats it as a presence
 * flag.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks
{
  [Attack]
  [Game]
  [Boss]
  public class AttackProjectileGuaranteed : IComponent
  {

  }
}
