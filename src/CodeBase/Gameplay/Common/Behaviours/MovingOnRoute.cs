/*
 * Moves the Mover along waypoints with LeanTween. Each leg snaps the mover to the current origin
 * point and tweens it to a randomly chosen next point at Speed. When a leg completes, the next one
 * starts at once or after PointStopTime in a coroutine, and OnMovingStart and OnMovingEnd fire
 * around each leg. With StartOnEnable set, the route starts and cancels with the component; it is
 * also cancelled on every frame the player is dead. ForceMoveToNextPoint cuts the current leg
 * short and heads for a new point from the mover's present position.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.View.Controllers;
using Common;
using UnityEngine;
using UnityEngine.Events;
using View.Components.WayPoints;
using Zenject;

namespace CodeBase.Gameplay.Common.Behaviours
{
    public class MovingOnRoute : ControllerBase
    {
        public TransformsArray WayPoints;
        public RoutedMoveMinion Mover;
        public FloatValue Speed;
        public FloatValue PointStopTime;
        public LeanTweenType EaseType = LeanTweenType.easeInOutCubic;
        public bool TurnAlongDirection = false;

        /// <summary>
        /// The waypoint the current leg starts from. It takes the value of _nextOriginIndex each
        /// time a leg completes.
        /// </summary>
        private int _currentOriginIndex = 0;
        private int _nextOriginIndex = 0;
        private LTDescr _moveAnimation;
        /// <summary>
        /// The pending pause between legs. It is stopped and cleared whenever a new leg starts or
        /// movement is cancelled.
        /// </summary>
        private Coroutine _delayed;

        public bool StartOnEnable;
        public Monster Monster => Mover.Monster;

        public UnityEvent OnMovingStart;
        public UnityEvent OnMovingEnd;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            if (StartOnEnable)
                StartRoute();
        }

        protected override void OnDisabled()
        {
            base.OnDisabled();
            if (StartOnEnable)
                Cancel();
        }

        public void StartRoute()
        {
            // Stops any running tween or pause first, so two legs never run at once.
            CancelMoving();
            Mover.Activate();
            _currentOriginIndex = 0;
            MoveToNextPoint();
        }

        public override void Update()
        {
            base.Update();
            // Checked every frame, so the player's death stops the route no matter how it was
            // started.
            if (Player.IsDead)
                Cancel();
        }

        protected override void OnDestroying() =>
            DisposeMoveCoroutine();

        private void MoveToNextPoint()
        {
            DisposeMoveCoroutine();
            OnMovingStart?.Invoke();
            _nextOriginIndex = Next(_currentOriginIndex);

            Vector3 current = WayPoints[_currentOriginIndex].position;
            Vector3 next = WayPoints[_nextOriginIndex].position;
            TurnIfNeeded(next);

            // Snaps the mover onto the origin waypoint, so a normal leg always starts exactly at a
            // point.
            Mover.transform.position = current;
            StartMoveAnimation(current, next);
        }

        private void StartMoveAnimation(Vector3 current, Vector3 next)
        {
            // Tween time is distance divided by speed. For example, 6 units at speed 2 gives a
            // 3-second tween.
            float moveTime = (current - next).magnitude / Speed.Value();
            _moveAnimation = LeanTween
                .move(Mover.gameObject, next, moveTime)
                .setEase(EaseType)
                .setOnUpdateRatio(OnMoveUpdate)
                .setOnComplete(OnMoveFinished);
        }

        public void ForceMoveToNextPoint()
        {
            CancelMoving();
            OnMovingStart?.Invoke();
            _nextOriginIndex = Next(_currentOriginIndex);

            // Starts from wherever the mover is now, and the origin index stays unchanged until
            // this leg completes.
            Vector3 current = Mover.transform.position;
            Vector3 next = WayPoints[_nextOriginIndex].position;
            TurnIfNeeded(next);

            StartMoveAnimation(current, next);
        }

        private void TurnIfNeeded(Vector3 nextPoint)
        {
            if (TurnAlongDirection == false)
                return;

            // The scale x sign sets facing: negative when heading right or straight up or down,
            // positive when heading left.
            if (nextPoint.x >= Mover.transform.position.x)
                Mover.transform.ScaleX(-1 * Mathf.Abs(Mover.transform.localScale.x));
            else
                Mover.transform.ScaleX(Mathf.Abs(Mover.transform.localScale.x));
        }

        private void OnMoveUpdate(float t, float phase) =>
            Mover.SetMovePhase(phase);

        public void Cancel()
        {
            Mover.Deactivate();
            CancelMoving();
        }
        
        private void CancelMoving()
        {
            if (_moveAnimation != null)
            {
                LeanTween.cancel(_moveAnimation.id);
                _moveAnimation = null;
            }

            DisposeMoveCoroutine();
        }

        private void DisposeMoveCoroutine()
        {
            if (_delayed != null) StopCoroutine(_delayed);
            _delayed = null;
        }

        /// <summary>
        /// Picks 1 to Count-1 at random, since the integer max of Random.Range is exclusive. A pick
        /// equal to the current index becomes 0. For example, with 4 points and current index 2,
        /// picks 1, 2 and 3 give 1, 0 and 3.
        /// </summary>
        private int Next(int current)
        {
            int next = Random.Range(1, WayPoints.Count);
            return next != current ? next : 0;
        }

        private void OnMoveFinished()
        {
            OnMovingEnd?.Invoke();
            _currentOriginIndex = _nextOriginIndex;

            // An exact zero chains the next leg immediately inside this callback, without a
            // coroutine.
            if (PointStopTime.Value() == 0)
            {
                MoveToNextPoint();
                return;
            }
            
            // Stored so that cancelling or starting a new leg can stop the pause.
            _delayed = Delay.WithCoroutineFor
                (PointStopTime.Value(), this, MoveToNextPoint);
        }
    }
}
