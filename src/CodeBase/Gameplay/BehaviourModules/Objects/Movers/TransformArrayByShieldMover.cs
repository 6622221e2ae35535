/*
 * Kicks an object along a transforms-array path by driving the path animator's speed with a tween.
 * The path direction is chosen from the angle between the cursor and the next path point. The
 * animator is then played at a speed tweened from MaxSpeed to zero and paused when the tween
 * completes.
 */
using UnityEngine;
using View.Components.WayPoints;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Movers
{
    public class TransformArrayByShieldMover : MoverByShield
    {
        public TransformsArrayAnimator TransformsArrayAnimator;

        protected override void StartMoveAnimation(Vector2 kickPosition)
        {
            var nextPoint = (Vector2) TransformsArrayAnimator.NextPoint();
            var origin = (Vector2) transform.position;

            var toCursor = (kickPosition - origin).normalized;
            var nextDirection = (nextPoint - origin).normalized;

            var dot = Vector2.Dot(toCursor, nextDirection);
            // Acos of the dot product of two unit vectors gives the angle between them in degrees
            // after the conversion.
            var angle = Mathf.Acos(dot) * Mathf.Rad2Deg;

            // A cursor within 90 degrees of the next point lies on the side the object is heading,
            // so the path is reversed to move away from it. A cursor straight ahead gives 0
            // degrees and reverses the path, while one behind gives 180 and does not.
            if (angle < 90)
                TransformsArrayAnimator.Reverse();

            TransformsArrayAnimator.ByTime = false;
            // The speed starts at zero here and is then set on each tween step.
            TransformsArrayAnimator.Speed = 0f;
            TransformsArrayAnimator.Play();

            anim = LeanTween
                .value(gameObject, SetSpeedToAnimator, MaxSpeed, 0f, StopMoveTime)
                .setEase(StopEase)
                .setOnComplete(AnimationStopped);
        }

        private void AnimationStopped()
        {
            anim = null;
            TransformsArrayAnimator.Pause();
        }

        private void SetSpeedToAnimator(float speed) => TransformsArrayAnimator.Speed = speed;
    }
}
