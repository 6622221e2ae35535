/*
 * Unique data-less flag, toggled through GameEntity.isDefendingFromTarget.
 */
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Components{
  [Game] [Unique] public class DefendingFromTarget : IComponent { }
}
