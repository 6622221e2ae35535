/*
 * Fires one companion bullet at the first hero boss and turns its arrival into a player attack on
 * the boss. Shoot aims from BulletStartPoint toward the boss's current position and spawns the
 * bullet with a trail that follows it. OnProjectileReached stops that trail and builds a physical
 * FastStrike attack entity from BulletAttackSettings. Both steps do nothing when the boss entity
 * is not enabled or its appearance is gone.
 */
using CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Projectiles.Views;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Common.Extensions;
using Common.Extensions;
using JetBrains.Annotations;
using Mechanics;
using UnityEngine;
using Gameplay.Components;
using Gameplay.Combat.Attacks;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
    public class CompanionShootBehaviour : ControllerBase
    {
        public Bullet BulletPrefab;
        public AutoTargetSmokeTrail BulletTrailPrefab;
        public Transform BulletStartPoint;
        
        public float ProjectileSpeed = 50f;

        public AttackSettings BulletAttackSettings;

        private Bullet _bullet;
        private AutoTargetSmokeTrail _trail;
        private Vector3 _target;

        [UsedImplicitly]
        public void Shoot()
        {
            var firstHeroBoss = StaticCleaners
                                    .GameContext()
                                    .firstHeroBossEntity;

            if (!firstHeroBoss.IsSafeEnabled() || firstHeroBoss.Appearance.IsDestroyedOrNull())
                return;

            var startPointPosition = BulletStartPoint.position;

            _target = firstHeroBoss
                        .Appearance
                        .transform
                        .position;

            var direction = _target - startPointPosition;

            // The aim point is set 50 units from the start along the boss direction, so the flight
            // target does not depend on distance. For example, start (0,0,0) and boss (3,4,0) give
            // direction (0.6,0.8,0) and aim point (30,40,0).
            var newAdjustedTargetPoint = startPointPosition + direction.normalized * 50;

            _bullet = Injected.Instantiate(BulletPrefab);

            _bullet.transform.position = startPointPosition;

            _bullet.LookAt(newAdjustedTargetPoint);

            var trail = Injected.Instantiate(BulletTrailPrefab);
            _trail = trail;

            trail.Place(startPointPosition, newAdjustedTargetPoint, _bullet.transform);

            _bullet.Shoot(startPointPosition, newAdjustedTargetPoint, ProjectileSpeed, (pos, hit) =>
            {
                // Each shot's lambda captures its own trail and restores _trail before
                // OnProjectileReached, because a later Shoot may have replaced the field.
                _trail = trail;
                OnProjectileReached(pos, hit);
            });
        }
        
        private void OnProjectileReached(Vector3 pos, Collider2D collider2D)
        {
            _trail.BulletStopped();

            var firstHeroBoss = StaticCleaners.GameContext()
                                    .firstHeroBossEntity;

            if (!firstHeroBoss.IsSafeEnabled() || firstHeroBoss.Appearance.IsDestroyedOrNull())
                return;

            // Damage is placed at the boss's current position rather than the reported hit
            // position, and the attack is marked as both a simple and a player attack.
            CreateAttackEntity
                .Empty()
                .WithNewId()
                .AddProducer(Player)
                .AddWorldPosition(firstHeroBoss.Appearance.transform.position)
                .AddDamage(BulletAttackSettings.Damage)
                .AddElement(Element.Physical)
                .AddOrigin(DamageOrigin.FastStrike)
                .Do(x => x.ReplaceEffects(BulletAttackSettings.Effects), !BulletAttackSettings.Effects.IsNullOrEmpty())
                .With(x => x.isSimpleAttack = true)
                .With(x => x.isPlayerAttack = true);

            _bullet = null;
            _trail = null;
        }
    }
}
