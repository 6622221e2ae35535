/*
 * Field-less Boss-context component, so Entitas treats it as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyPlayAbility : IComponent { }
}
