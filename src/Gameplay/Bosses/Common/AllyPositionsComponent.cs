/*
 * Boss-context component holding a list of AllyPosition entries for an ability entity.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyPositionsComponent : IComponent {
    public List<AllyPosition> Value;
  }
}
