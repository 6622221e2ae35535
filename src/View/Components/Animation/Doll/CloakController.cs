/*
 * Drives the cloak's Animator and sprites on a character doll. Public methods let other code set
 * the walking and blocking flags, the tint, the playback speed and the visibility. Every frame,
 * Update reads the dodge spell's cooldown from the injected GearController and sets the "charged"
 * animator flag. The flag is written only when the cooldown state changes, and it is true when the
 * spell is off cooldown.
 */
using System;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using UnityEngine;
using Zenject;

namespace View.Components.Animation.Doll
{
    public class CloakController : ControllerBase
    {
        public Animator Animator;

        /// <summary>
        /// Parameter names are hashed once per instance, so the per-call SetBool calls skip string
        /// hashing.
        /// </summary>
        private readonly int _walkingHash = Animator.StringToHash("walking");
        private readonly int _blockingHash = Animator.StringToHash("blocking");
        private readonly int _chargeHash = Animator.StringToHash("charged");

        /// <summary>
        /// Empty until OnAwake fills it, so SetColor before Awake changes nothing.
        /// </summary>
        private SpriteRenderer[] _spriteRenderers = Array.Empty<SpriteRenderer>();
        private GearController _gearController;
        private bool _cloakOnCooldown;

        [Inject]
        private void Construct(GearController gearController)
        {
            _gearController = gearController;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            _spriteRenderers = GetComponentsInChildren<SpriteRenderer>();
        }

        public void Idle() =>
            Animator.SetBool(_walkingHash, false);

        public void Walk() =>
            Animator.SetBool(_walkingHash, true);

        public void SetBlocking(bool blocking) =>
            Animator.SetBool(_blockingHash, blocking);

        /// <summary>
        /// Tints every SpriteRenderer under this object that was found at Awake.
        /// </summary>
        public void SetColor(Color color)
        {
            foreach (var spriteRenderer in _spriteRenderers)
                spriteRenderer.color = color;
        }

        /// <summary>
        /// Writes the speed only when it differs from the Animator's current speed.
        /// </summary>
        public void SetSpeed(float speed)
        {
            if (Animator.speed != speed)
                Animator.speed = speed;
        }

        /// <summary>
        /// Shows the cloak when an item is equipped and hides the whole object when the item is
        /// null.
        /// </summary>
        public void CloakEquipped(Item item) =>
            gameObject.SetActive(item != null);

        public override void Update()
        {
            base.Update();

            // With no dodge spell, the charged flag keeps its last value.
            if (_gearController.DodgeSpell != null)
                NotifyAnimatorAboutCharge(_gearController.DodgeSpell.OnCooldown);
        }

        /// <summary>
        /// Starts from false, so a spell that is ready from the start sets nothing until its first
        /// change to cooldown.
        /// </summary>
        private void NotifyAnimatorAboutCharge(bool onCooldown)
        {
            if (_cloakOnCooldown == onCooldown)
                return;

            _cloakOnCooldown = onCooldown;
            
            Animator.SetBool(_chargeHash, !_cloakOnCooldown);
        }
    }
}
