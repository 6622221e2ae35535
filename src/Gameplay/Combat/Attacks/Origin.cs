/*
 * Component in the Game, Attack, Affection and Effect contexts carrying one DamageOrigin value; it
 * implements ISavedComponent rather than IComponent.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;
using Gameplay.EffectProcessing;
using Infrastructure.EntitySerialization.ComponentSerialization;
using Mechanics;

namespace Gameplay.Combat.Attacks
{
  [Game]
  [Attack]
  [Affection]
  [Effect]
  public class Origin : ISavedComponent
  {
    public DamageOrigin Value;
  }
}
