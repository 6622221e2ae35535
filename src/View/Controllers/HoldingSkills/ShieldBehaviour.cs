/*
 * Moves a shield sprite toward the mouse while the offhand holding skill is held, snapped to a
 * pixel grid. It subscribes to the skill's state in OnEnable and unsubscribes in OnDisable.
 * BeginHold turns following on; any other state turns it off, and the local position then stays at
 * zero. While following, the mouse's pixel offset from the parent is scaled into a small local
 * offset, pulled back by a recoil after PlayBlocked, and mirrored when the object is flipped.
 */
using Assets.CodeBase.View.Controllers.Gear;
using UnityEngine;
using Zenject;
using Assets.CodeBase.View.Controllers.MainCamera;

namespace View.Controllers.HoldingSkills {
    public class ShieldBehaviour : MonoBehaviour {
        public float MaxRealRadius = 300f;
        public float MaxMapRadius = 0.02f;
        public float PixelStep = 0.0094f;
        public AnimationCurve BlockOffset = AnimationCurve.Linear(0, 0.04f, 0.5f, 0);
        private GearController _gear;
        private CameraController _cameras;
        private Transform _transform;
        private bool _follow;
        private float _lastBlockTime;

        [Inject]
        private void Construct(GearController gear, CameraController cameras) {
            _cameras = cameras;
            _gear = gear;
        }

        private void Awake() => _transform = transform;

        /// <summary>
        /// Requires Offhand and its HoldingSkill to be non-null when the component is enabled.
        /// </summary>
        private void OnEnable() => _gear.Offhand.HoldingSkill.StateChanged += OnSkillStateChanged;

        private void OnDisable() {
            if (_gear.Offhand.HoldingSkill != null)
                _gear.Offhand.HoldingSkill.StateChanged -= OnSkillStateChanged;
            _transform.localPosition = Vector3.zero;
        }

        public void PlayBlocked() => _lastBlockTime = Time.time;

        private void Update() {
            if (!_follow) {
                _transform.localPosition = Vector3.zero;
                return;
            }

            var cameraPosition = _cameras.Camera.GameCamera.WorldToScreenPoint(_transform.parent.position);
            var mousePosition = Input.mousePosition - cameraPosition;
            // MaxRealRadius pixels map to MaxMapRadius. A mouse 150 px away gives 0.5 × 0.02 =
            // 0.01, and anything beyond 300 px is capped at 0.02.
            var scaled = Vector3.ClampMagnitude(mousePosition / MaxRealRadius, 1) * MaxMapRadius;

            // With the default curve, the value falls from 0.04 right after a block to 0 at 0.5
            // seconds. The negation pushes the shield away from the mouse direction.
            var block = -BlockOffset.Evaluate(Time.time - _lastBlockTime);
            // Below one pixel of offset, the mouse direction is unreliable, so the right vector is
            // used instead.
            var blockVec = (mousePosition.sqrMagnitude > 1f ? mousePosition.normalized : Vector3.right) * block;

            var target = scaled + blockVec;
            var snapped = Snap(target);

            // Flips the x offset when the object is mirrored, so the shield still leans toward the
            // mouse on screen.
            var sign = Mathf.Sign(transform.lossyScale.x);
            snapped.x *= sign;
            
            _transform.localPosition = snapped;

        }

        private Vector3 Snap(Vector3 vector) {
            // Z is left at 0. For example, 0.01 / 0.0094 ≈ 1.06, which rounds to 1 and gives
            // 0.0094.
            return new Vector3 {
                x = Mathf.Round(vector.x / PixelStep) * PixelStep,
                y = Mathf.Round(vector.y / PixelStep) * PixelStep,
            };
        }

        private void OnSkillStateChanged(HoldingSkillState state) => _follow = state == HoldingSkillState.BeginHold;
    }
}
