/*
 * Base class for objects that get kicked when the player raises the offhand shield near them. It
 * listens to the offhand holding skill's state changes. On BeginHold it converts the cursor to
 * world space. If the cursor is within Radius of the object, it cancels any running tween and
 * calls StartMoveAnimation with that point. The base StartMoveAnimation does nothing, so
 * subclasses supply the movement and store their tween in anim so it can be cancelled.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.MainCamera;
using Infrastructure.InputService;
using UnityEngine;
using View.Controllers.HoldingSkills;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Movers
{
    public class MoverByShield : ControllerBase
    {
        /// <summary>
        /// This holds the running tween set by subclasses. It is null when idle, and
        /// CancelAnimation uses it to stop a previous kick.
        /// </summary>
        protected LTDescr anim;
        public float Radius = 1f;
        public float MaxSpeed = 1f;
        public float StopMoveTime = .5f;
        public LeanTweenType StopEase = LeanTweenType.linear;

        private GearController _gear;
        private InputService _inputService;
        private CameraController _cameras;

        [Inject]
        private void Construct(InputService inputService, GearController gear, CameraController cameras)
        {
            _cameras = cameras;
            _inputService = inputService;
            _gear = gear;
        }

        protected override void OnAwake()
        {
            base.OnAwake();
            // Subscribed in Awake and removed in CleanUp, so the gear controller must be injected
            // before Awake runs.
            _gear.Offhand.HoldingSkill.StateChanged += ShieldRaised;
        }

        private void ShieldRaised(HoldingSkillState state)
        {
            if (state != HoldingSkillState.BeginHold)
                return;

            var worldPoint = CursorWorldPosition();
            var toCursor = (worldPoint - transform.position.XY()).magnitude;

            // Distance is measured in XY only. With Radius 1, a cursor 1.5 units away is ignored.
            if (toCursor > Radius)
                return;

            // Cancelling first keeps two tweens from driving the object at once when the shield is
            // raised again mid-move.
            CancelAnimation();
            StartMoveAnimation(worldPoint);
        }

        private void CancelAnimation()
        {
            if (anim == null) 
                return;
            
            LeanTween.cancel(anim.id);
            anim = null;
        }

        protected virtual void StartMoveAnimation(Vector2 kickPosition)
        {
        }

        private void OnDrawGizmosSelected()
        {
            Gizmos.color = Color.yellow;
            Gizmos.DrawWireSphere(transform.position, Radius);
        }

        /// <summary>
        /// A screen z of 1 places the point one unit in front of the game camera, and the Vector2
        /// cast then drops z.
        /// </summary>
        private Vector2 CursorWorldPosition() => (Vector2)_cameras.Camera.GameCamera.ScreenToWorldPoint(new Vector3(
            _inputService.MousePosition.x,
            _inputService.MousePosition.y,
            1f));

        public override void CleanUp()
        {
            base.CleanUp();
            _gear.Offhand.HoldingSkill.StateChanged -= ShieldRaised;
        }
    }
}
