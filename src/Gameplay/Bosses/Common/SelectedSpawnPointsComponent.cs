/*
 * List of SpawnPointId; ShootingAttackAbilitySystem uses its first entry to choose the bullet
 * spawn point.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using UnityEngine;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SelectedSpawnPointsComponent : IComponent {
    public List<SpawnPointId> Value;
  }
}
