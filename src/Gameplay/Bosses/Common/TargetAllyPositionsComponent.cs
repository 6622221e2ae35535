/*
 * Component in both Boss and Game contexts holding a list of target AllyPosition values.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Entitas;
using Entitas.CodeGeneration.Attributes;

namespace Gameplay.Bosses.Common {
  [Boss, Game]
  public class TargetAllyPositionsComponent : IComponent {
    public List<AllyPosition> Value;
  }
}
