/*
 * Animator-driven view of the cursor shield. Its setters forward the held, fast, damage-blocked
 * and blocked flags to the child Animator through parameter hashes computed once per instance.
 * Update watches layer 0: once the animator has been seen outside the None state since the view
 * was enabled, a return to None hands the view back to its controller's pool.
 */
using UnityEngine;

namespace View.Controllers.HoldingSkills {
    public class CursorShieldView : MonoBehaviour {
        public SpriteRenderer Sprite;
        public CircleCollider2D Collider2D;
        private Animator _animator;
        private readonly int _isHeldHash = Animator.StringToHash("isHeld");
        private readonly int _isFastHash = Animator.StringToHash("isFast");
        private readonly int _isDamageBlockedHash = Animator.StringToHash("isDamageBlocked");
        private readonly int _blockedHash = Animator.StringToHash("blocked");
        private readonly int _noneStateHash = Animator.StringToHash("Base Layer.None");
        /// <summary>
        /// Reset in OnEnable, so a reused pooled view must leave None again before it can return
        /// itself.
        /// </summary>
        private bool _leftNoneState;

        public int ColliderId { get; set; }

        public CursorShield Controller { private get; set; }

        private void Awake() {
            _animator = GetComponentInChildren<Animator>();
            // The collider's instance id serves as the key under which CursorShield registers the
            // collider with the collision registry.
            ColliderId = Collider2D.GetInstanceID();
        }

        private void OnEnable() {
            _leftNoneState = false;
        }

        private void Update() {
            // Controller must be set before this point; CursorShield sets it in GetUnusedView.
            if (IsCurrentState(_noneStateHash)) {
                if (_leftNoneState)
                    Controller.ReturnView(this);
            }
            else
                _leftNoneState = true;
        }

        public void SetRadius(float radius) => Collider2D.radius = radius;

        public void SetHeld(bool held) => _animator.SetBool(_isHeldHash, held);

        public void SetDamageBlocked(bool damageBlocked) => _animator.SetBool(_isDamageBlockedHash, damageBlocked);

        public void SetBlocked() => _animator.SetTrigger(_blockedHash);

        public void SetFast(bool fast) => _animator.SetBool(_isFastHash, fast);


        private bool IsCurrentState(int stateHash) {
            var stateInfo = _animator.GetCurrentAnimatorStateInfo(0);
            return stateInfo.fullPathHash == stateHash;
        }
    }
}
