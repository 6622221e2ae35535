/*
 * Unique data-less flag, toggled through GameEntity.isCasting.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
  [Game]
  [Unique]
  public class Casting : IComponent { }
}
