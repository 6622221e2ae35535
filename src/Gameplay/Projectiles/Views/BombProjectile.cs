/*
 * Bomb projectile that replaces its own trigger handling with two child trigger senders. The box
 * sender forwards hits to the base projectile handling. On first contact with the Player layer
 * while active, the area sender stops the bomb, turns the area off and lights a fuse. When the
 * fuse ends, the bomb applies its effect and explodes, unless by then it is destroyed or its
 * monster is dead. While the fuse burns, shield repels use the effective reaction. Exploding
 * enables SelfDestruct and fires the Explode animator trigger.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules.Objects;
using Assets.CodeBase.View.Components;
using Common.Extensions;
using UnityEngine;

namespace Gameplay.Projectiles.Views
{
    public class BombProjectile : Projectile
    {
        public float FuseLength;
        public Trigger2dEventSender _areaColliderNotifier;
        public Trigger2dEventSender _boxColliderNotifier;
        /// <summary>
        /// Used in place of OnRepelledWithShield once the fuse is lit.
        /// </summary>
        public Reached OnRepelledWithShieldEffective;
        public Vector2 EffectiveRange;

        [SerializeField] private Animator _animator;

        /// <summary>
        /// Set only in StartFuse and never cleared here, so the fuse lights at most once per
        /// instance.
        /// </summary>
        private bool _fuseActive;
        /// <summary>
        /// Receives the fuse delay's progress values.
        /// </summary>
        private float _fuseProgress;
        private SelfDestruct _selfDestruct;
        private HittableObject _hittableObject;
        private readonly int _chargeHash = Animator.StringToHash("Charge");
        private readonly int _explodeHash = Animator.StringToHash("Explode");

        public override Reached OnRepelledWithShieldAction
        {
            get
            {
                return _fuseActive
                    ? OnRepelledWithShieldEffective
                    : OnRepelledWithShield;
            }
        }

        protected override void OnStart()
        {
            base.OnStart();
            _areaColliderNotifier.OnTriggerEnter2d += OnAreaTriggered;
            _boxColliderNotifier.OnTriggerEnter2d += OnBoxTriggered;
            // Both components are looked up in OnStart, so DestroyWithFx needs OnStart to have run
            // first, or _selfDestruct is null.
            _selfDestruct = GetComponent<SelfDestruct>();
            _hittableObject = GetComponent<HittableObject>();
        }

        /// <summary>
        /// Left empty so the root collider does nothing; hits reach the base handling only through
        /// the box notifier.
        /// </summary>
        public override void OnTriggerEnter2D(Collider2D other)
        {
        }

        public override void DestroyWithFx()
        {
            Stop();
            _selfDestruct.enabled = true;
            _animator?.SetTrigger(_explodeHash);
        }

        protected override void Bounce(float torque, float forceX, float forceY,
            float angularVelocity = 50f, float gravityScale = 1f)
        {
            // Mirrors the sprite on each bounce before the base bounce runs.
            _spriteRenderer.flipX = !_spriteRenderer.flipX;
            base.Bounce(torque, forceX, forceY, angularVelocity, gravityScale);
        }

        private void OnBoxTriggered(Collider2D other)
        {
            base.OnTriggerEnter2D(other);
        }

        private void OnAreaTriggered(Collider2D other)
        {
            // Ignored unless the bomb is Active and the fuse is unlit, so repeated area contacts
            // cannot relight the fuse.
            if (!StateIs(State.Active) || _fuseActive)
            {
                return;
            }

            if (other.IsOfLayer("Player"))
            {
                BombHit();
            }
        }

        private void BombHit()
        {
            StopMoving();
            // The area is switched off before the fuse starts, so no further area triggers arrive.
            DisableAreaCollider();
            StartFuse();
        }

        private void StartFuse()
        {
            _fuseActive = true;
            // The chain first reports progress, then applies the effect, then explodes; each step
            // checks again whether the bomb is still valid.
            Common.Delay.WithReportFor(FuseLength)
                .Progress(x => _fuseProgress = x)
                .Then(AffectIfActive)
                .Then(DestroyWithFxIfActive);
            ShowEffective();
        }

        private void AffectIfActive()
        {
            // The delay can finish after this object is gone, so both delayed steps return early
            // on a destroyed object.
            if (this.IsDestroyedOrNull())
            {
                return;
            }

            // A dead monster cancels both the effect and the explosion.
            if (_hittableObject != null && _hittableObject.Monster?.IsDead == true)
            {
                return;
            }

            AffectAndNeutralize(null);
        }

        private void DestroyWithFxIfActive()
        {
            if (this.IsDestroyedOrNull())
            {
                return;
            }

            if (_hittableObject != null && _hittableObject.Monster?.IsDead == true)
            {
                return;
            }

            DestroyWithFx();
        }

        private void ShowEffective()
        {
            _animator?.SetTrigger(_chargeHash);
        }

        private void DisableAreaCollider()
        {
            _areaColliderNotifier.gameObject.SetActive(false);
        }
    }
}
