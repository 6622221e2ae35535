/*
 * Unique data-less flag, toggled through GameEntity.isConductorEvent.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Spellcast
{
  [Game]
  [Unique]
  public class ConductorEvent : IComponent { }
}
