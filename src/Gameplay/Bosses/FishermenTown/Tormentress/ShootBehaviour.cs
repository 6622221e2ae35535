/*
 * Fires a single bullet with a smoke trail from a boss toward a target that depends on the aiming
 * mode and the boss's facing. Shoot picks a target and plays an attack animation. The animation's
 * Custom1 callback then spawns the bullet. When the bullet lands, an attack entity is built at the
 * hero's head, the bullet's hit impact is linked to it, and the entity is switched from winding up
 * to parry checking. _bullet and _trail hold the shot that is currently being resolved.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Gameplay.BehaviourModules.AutoTargetAttacks;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.View.Controllers.Hero;
using Gameplay.Combat.Attacks;
using Mechanics;
using UnityEngine;
using Zenject;

namespace Gameplay.Bosses.FishermenTown.Tormentress
{
    public class ShootBehaviour : BehaviourModule
    {
        public Transform BulletStartPoint;
        public Bullet BulletPrefab;
        public AutoTargetSmokeTrail BulletTrailPrefab;
        /// <summary>
        /// This attack index is used only by the parameterless Shoot overload.
        /// </summary>
        public int ShootAttackIndex = 1;
        public AttackSettings BulletAttackSettings;
        public float ProjectileSpeed = 50;
        public float ParryCheckDuration = .2f;

        private Bullet _bullet;
        private AutoTargetSmokeTrail _trail;
        private HeroController _heroController;
        private Vector3 _target;
        private Bullet _activeBulletPrefab;
        private Transform _activeStartPoint;
        private ShootAiming _aiming;

        [Inject]
        private void Construct(HeroController heroController)
        {
            _heroController = heroController;
            // The fallback prefab is set at injection, so _activeBulletPrefab is never null before
            // the first shot.
            _activeBulletPrefab = BulletPrefab;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The conductor calls SpawnProjectile at the animation's Custom1 event, so the bullet
            // leaves at a chosen frame rather than when Shoot is called.
            Parent.Conductor.Custom1Callback = SpawnProjectile;
            _activeStartPoint = BulletStartPoint;
        }

        /// <summary>
        /// The settings are written into the public BulletAttackSettings field and stay there. A
        /// later parameterless Shoot reuses them, together with the prefab and start point chosen
        /// here.
        /// </summary>
        public void Shoot(int index, AttackSettings bulletAttackSettings, Bullet bulletPrefab = null,
            SpawnPoint startPoint = null)
        {
            _activeBulletPrefab = bulletPrefab ?? BulletPrefab;
            // If no spawn point is given, the start point falls back to BulletStartPoint.
            _activeStartPoint = startPoint == null ? BulletStartPoint : startPoint.transform;
            SetTarget();
            BulletAttackSettings = bulletAttackSettings;
            Parent.Conductor.PlayAttack(index);
        }

        public void Shoot()
        {
            SetTarget();
            Parent.Conductor.PlayAttack(ShootAttackIndex);
        }

        public void SetAiming(ShootAiming aiming)
        {
            _aiming = aiming;
        }

        private void SetTarget()
        {
            // A TurnDirection of zero or below counts as facing right. For example, a
            // TurnDirection of -1 gives turnRight = true, and AlongDirection then aims 1000 units
            // toward +X.
            bool turnRight = Graphics.TurnDirection <= 0;
            _target = GetTarget(turnRight);
        }

        private Vector3 GetTarget(bool turned)
        {
            switch (_aiming)
            {
                case ShootAiming.AlongDirection:
                    return _activeStartPoint.position.AddX(turned ? +1000 : -1000);
                case ShootAiming.HeroHead:
                    // The hero-head target is pushed 100 units past the head along the facing
                    // direction and 3 units down.
                    return _heroController.Head.position.AddX(turned ? 100 : -100).AddY(-3);
                default:
                    return _activeStartPoint.position.AddX(turned ? +1000 : -1000);
            }
        }

        private void SpawnProjectile()
        {
            Vector3 start = _activeStartPoint.position.Z(0);
            // The target is recomputed at spawn time because the boss may have turned since Shoot
            // was called.
            SetTarget();

            Vector3 dirToTarget = _target - start;
            // Only the direction is kept, and the aim point is put 50 units along it. For example,
            // a start of (0,0,0) and a target of (1000,0,0) give an aim point of (50,0,0).
            Vector3 target = start + dirToTarget.normalized * 50;

            Bullet bullet = Injected.Instantiate(_activeBulletPrefab);
            _bullet = bullet;
            _bullet.transform.position = start;
            _bullet.LookAt(target);
            // Each landing puts its own bullet and trail back in the fields, so a second shot
            // before the first lands does not lose them.
            AutoTargetSmokeTrail trail = null;
            _bullet.Shoot(start, target, ProjectileSpeed, (pos, hitCollider) =>
            {
                _bullet = bullet;
                _trail = trail;
                OnProjectileReached(pos, hitCollider);
            });
            _trail = trail = Injected.Instantiate(BulletTrailPrefab);
            _trail.Place(start, target, _bullet.transform);
        }

        private void OnProjectileReached(Vector3 pos, Collider2D collider2D)
        {
            // The trail is told that the bullet stopped before the attack is built.
            _trail.BulletStopped();

            // The attack is placed at the hero's head, not at the point the bullet hit, and starts
            // out winding up.
            AttackEntity attackEntity = CreateAttackEntity.Empty()
                .WithNewId()
                .AddProducer(EffectProcessing.EnvironmentProducer.Instance)
                .AddOrigin(DamageOrigin.FastStrike)
                .AddWorldPosition(_heroController.Head.position)
                .AddFrontOrder(0)
                .AddStrikeSpritesPath("Visuals/Fx/Blood/defaultHitImpact")
                .AddParryCheckDuration(ParryCheckDuration)
                .AddDamage(BulletAttackSettings.Damage)
                .Do(x => x.AddEffects(BulletAttackSettings.Effects), !BulletAttackSettings.Effects.IsNullOrEmpty())
                .Do(x => x.AddGuaranteedEffects(BulletAttackSettings.GuaranteedEffects),
                    !BulletAttackSettings.GuaranteedEffects.IsNullOrEmpty())
                .AddElement(Element.Physical)
                .With(x => x.isWindingUp = true)
                .With(x => x.isSimpleAttack = true);

            // The hit impact is activated with the attack id while the attack is still winding up.
            // After that, the attack is switched to parry checking.
            _bullet
                .GetComponentInChildren<HitImpact>()
                .ActivateDefault(attackEntity.Id);

            attackEntity.isWindingUp = false;
            attackEntity.isCheckingParry = true;

            // The fields are cleared so that a landed shot is not referenced again.
            _bullet = null;
            _trail = null;
        }

        public override void CleanUp()
        {
            base.CleanUp();
            // The callback is removed so the conductor stops calling into this module after
            // cleanup.
            Parent.Conductor.Custom1Callback = null;
        }
    }
}
