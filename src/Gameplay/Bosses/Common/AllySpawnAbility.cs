/*
 * Field-less Boss-context Entitas component, used as a presence flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllySpawnAbility : IComponent { }
}
