/*
 * Unique game-context float component, exposed on GameEntity as CastDuration.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
  [Game]
  [Unique]
  public class CastDuration : IComponent { public float Value; }
}
