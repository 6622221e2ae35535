/*
 * Unique data-less flag, toggled through GameEntity.isCombatCursorHidden.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components{
  [Game]
  [Unique]
  public class CombatCursorHidden : IComponent { }
}
