/*
 * Unique data-less flag, toggled through GameEntity.isCast.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
  [Game]
  [Unique]
  public class Cast : IComponent { }
}
