/*
 * List of SpawnPoint entries that selected spawn-point ids are resolved against.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class SpawnPointsComponent : IComponent {
    public List<SpawnPoint> Value;
  }
}
