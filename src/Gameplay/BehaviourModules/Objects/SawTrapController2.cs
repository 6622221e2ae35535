/*
 * Saw trap controller that works with a waypoint animator reporting integer point indices instead
 * of transforms. Passing the damage index for the current direction fires the spike trap's effect.
 * Passing the block indices turns the movement block on or off depending on direction. It also has
 * pause, play and spin controls, but no time change. The handler is subscribed in Awake and
 * removed in OnDestroy.
 */
using Assets.CodeBase.View.Components;
using View.Components.WayPoints;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
    public class SawTrapController2 : MonoBehaviour
    {
        public WayPointsAnimator wayPointsAnimator;
        public SpriteFX SpriteFX;
        /// <summary>
        /// The four indices are compared with the index the animator reports, so they must use the
        /// animator's own numbering of its points.
        /// </summary>
        public int PointDamageStrait;
        public int PointDamageReverse;
        public int PointBlockStart;
        public int PointBlockEnd;

        public SpikeTrap DamageTrap;
        public MovementBlock MovementBlock;

        void Awake()
        {
            wayPointsAnimator.OnPointPassed += PointsReached;
        }

        void PointsReached(int point, bool reverse)
        {
            CheckDamage(point, reverse);
            CheckMovementBlock(point, reverse);
        }

        void CheckDamage(int point, bool reverse)
        {
            // Forward, only PointDamageStrait fires; in reverse, only PointDamageReverse fires.
            if ((point == PointDamageStrait && !reverse) || (point == PointDamageReverse && reverse))
            {
                DamageTrap.EmmitEffect();
            }
        }

        void CheckMovementBlock(int point, bool reverse)
        {
            // If the start and end indices are equal, only this branch runs, so that point enables
            // the block going forward and disables it going in reverse.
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

        void OnDestroy()
        {
            wayPointsAnimator.OnPointPassed -= PointsReached;
        }
    }
}
