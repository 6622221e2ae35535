/*
 * Holds the Bullet prefab that ShootingAttackAbilitySystem hands to ShootBehaviour when present.
 */
using CodeBase.Gameplay.Projectiles.Views;
using Entitas;
using UnityEngine;

namespace Gameplay.Bosses.Common {
  [Boss]
  public class BulletPrefabComponent : IComponent {
    public Bullet Value;
  }
}
