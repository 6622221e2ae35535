/*
 * Boss-context component holding a ThrowableObject prefab reference for an ability.
 */
using CodeBase.Gameplay.Projectiles.Views;
using Entitas;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class ThrowableObjectPrefab : IComponent {
    public ThrowableObject Value;
  }
}
