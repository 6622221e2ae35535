/*
 * Boss-context component holding one GameObject prefab reference for an ability.
 */
using UnityEngine;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SpawnPrefab : IComponent {
    public GameObject Value;
  }
}
