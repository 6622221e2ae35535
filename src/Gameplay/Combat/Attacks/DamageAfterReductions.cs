/*
 * Unique game-context float component, exposed on GameEntity as DamageAfterReductions.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Combat.Attacks{
  [Game]
  [Unique]
  public class DamageAfterReductions : IComponent{ public float Value; }
}
