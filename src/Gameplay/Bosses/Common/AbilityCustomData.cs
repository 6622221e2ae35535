/*
 * Boss-context Entitas component holding the NodeCustomData list for an ability.
 */
using System.Collections.Generic;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AbilityCustomData : IComponent {
    public List<NodeCustomData> Value;
  }
}
