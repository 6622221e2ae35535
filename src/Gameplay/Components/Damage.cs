/*
 * Unique game-context float component, exposed on GameEntity as Damage.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components
{
  [Game][Unique]
  public class Damage : IComponent { public float Value; }
}
