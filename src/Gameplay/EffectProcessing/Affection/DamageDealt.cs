/*
 * Unique game-context float component, exposed on GameEntity as DamageDealt.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.EffectProcessing.Affection{
  [Game][Unique] public class DamageDealt : IComponent { public float Value; }
}
