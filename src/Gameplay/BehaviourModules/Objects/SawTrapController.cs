/*
 * Drives a saw trap from the events of a waypoint animator. Each time the animator passes a
 * transform, the controller fires the spike trap's effect at the configured damage point for the
 * current direction. It also switches a movement block on or off at the block points. Public
 * methods pause or resume the movement, stop or start the spinning sprite effect, and change the
 * animator's total time. The handler is subscribed in Awake and removed in OnDestroy.
 */
using Assets.CodeBase.View.Components;
using View.Components.WayPoints;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    public class SawTrapController : MonoBehaviour
    {
        public TransformsArrayAnimator wayPointsAnimator;
        public SpriteFX SpriteFX;
        public Transform PointDamageStrait;
        public Transform PointDamageReverse;
        public Transform PointBlockStart;
        public Transform PointBlockEnd;

        public SpikeTrap DamageTrap;
        public MovementBlock MovementBlock;

        void Awake()
        {
            wayPointsAnimator.OnTransformPassed += PointsReached;
        }

        void PointsReached(Transform point, bool reverse)
        {
            // Both checks run for every passed point, so one transform can act as a damage point
            // and a block point at the same time.
            CheckDamage(point, reverse);
            CheckMovementBlock(point, reverse);
        }

        void CheckDamage(Transform point, bool reverse)
        {
            // Moving forward, only PointDamageStrait fires. Moving in reverse, only
            // PointDamageReverse fires. Passing PointDamageStrait in reverse does nothing.
            if ((point == PointDamageStrait && !reverse) || (point == PointDamageReverse && reverse))
            {
                DamageTrap.EmmitEffect();
            }
        }

        void CheckMovementBlock(Transform point, bool reverse)
        {
            // Going forward, the block turns on at the start point and off at the end point. Going
            // in reverse, it turns on at the end point and off at the start point, so it stays
            // enabled only between the two points in either direction.
            if (point == PointBlockStart)
            {
                SetActiveMovementBlock(!reverse);
            }
            else if (point == PointBlockEnd)
            {
                SetActiveMovementBlock(reverse);
            }
        }

        void SetActiveMovementBlock(bool active)
        {
            if (active)
            {
                MovementBlock.Enable();
            }
            else
            {
                MovementBlock.Disable();
            }
        }

        public void StopMoving()
        {
            wayPointsAnimator.Pause();
        }

        public void StartMoving()
        {
            wayPointsAnimator.Play();
        }

        public void StopSpinning()
        {
            SpriteFX.Terminate();
        }

        public void StartSpinning()
        {
            SpriteFX.Play();
        }

        public void ChangeTime(float newTime)
        {
            // Forwards the new time to the animator unchanged. Any effect on the current position
            // is up to the animator.
            wayPointsAnimator.ChangeTotalTime(newTime);
        }

        void OnDestroy()
        {
            wayPointsAnimator.OnTransformPassed -= PointsReached;
        }
    }
}
