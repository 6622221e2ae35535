/*
 * Pushes an object along a waypoint graph route, away from where the shield was raised. A tween
 * eases the speed from MaxSpeed to zero over StopMoveTime. Each tween step moves the object by
 * speed times frame delta along the route and records its fraction between the current start and
 * next points. On frames with no move, LateUpdate snaps the object back to that fraction of the
 * segment.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using View.Components.WayPoints;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Movers
{
    public class GraphPointsByShieldMover : MoverByShield
    {
        public GraphPointsRoute Route;

        private bool _moveWasCalled;
        private float _lastMoveRelatedPos;

        protected override void StartMoveAnimation(Vector2 kickPosition)
        {
            var origin = transform.position.XY();

            // The direction points from the kick position to the object, so the object moves away
            // from the cursor.
            var direction = origin - kickPosition;

            anim = LeanTween
                .value(gameObject, t => Move(t, direction), MaxSpeed, 0f, StopMoveTime)
                .setEase(StopEase)
                .setOnComplete(AnimationStopped);
        }

        private void AnimationStopped() =>
            anim = null;

        private void Move(float speed, Vector2 direction)
        {
            var offset = speed * Time.deltaTime;
            
            if (Route.Move(transform.position.XY(), direction, offset, out Vector2 posit))
                transform.position = posit.AddZ(0);
            
            StoreLastMovePosition();
        }

        private void StoreLastMovePosition()
        {
            if (Route.StartPoint == null || Route.NextPoint == null)
                return;
            
            var full = (Route.StartPoint.Position - Route.NextPoint.Position).magnitude;
            var curr = (Route.StartPoint.Position - transform.position.XY()).magnitude;

            // On a segment 4 units long, standing 1 unit from the start stores 0.25.
            _lastMoveRelatedPos = curr / full;
            _moveWasCalled = true;
        }

        private void LateUpdate()
        {
            // On frames without a tween step, this keeps the object on the segment at its last
            // fraction.
            if (!_moveWasCalled && Route.StartPoint != null && Route.NextPoint != null) 
                transform.position = Vector2
                    .Lerp(Route.StartPoint.Position, Route.NextPoint.Position, _lastMoveRelatedPos)
                    .AddZ(0);

            // The flag is cleared every frame, so only frames that ran Move are exempt from the
            // snap.
            _moveWasCalled = false;
        }
    }
}
