/*
 * Boss-context component without fields, so Entitas exposes it as a flag.
 */
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class AllyThrowCustomProjectileAbility : IComponent { }
}
