/*
 * Entitas component carrying one AllyPosition, generated for both Boss and Game contexts.
 */
using CodeBase.Gameplay.Bosses.Common.Summon;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses.Common {
  [Boss, Game]
  public class AllyPositionComponent : IComponent {
    public AllyPosition Value;
  }
}
