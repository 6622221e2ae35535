/*
 * Data-free Boss-context component, read only as present or absent.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class ThrowCustomProjectileAbility : IComponent { }
}
