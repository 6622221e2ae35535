/*
 * Unique game-context float component, exposed on GameEntity as CastLeft.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
  [Game]
  [Unique]
  public class CastLeft : IComponent { public float Value; }
}
