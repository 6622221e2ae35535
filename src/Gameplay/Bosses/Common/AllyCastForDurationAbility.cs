/*
 * Boss-context marker component with no fields, read only as present or absent.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyCastForDurationAbility : IComponent { }
}
