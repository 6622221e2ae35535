/*
 * Boss-context component holding a RandomSpawnSettings value taken from ability custom configs.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using UnityEngine;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class RandomSpawnSettingsComponent : IComponent {
    public RandomSpawnSettings Value;
  }
}
