/*
 * Each frame, this switches either one target object or one of a left/right pair on or off. The
 * target is on only when the hero is within a horizontal distance of this object, no dialog is
 * open, no enemy is attacking (when that option is set), and the hero is outside an exclusion
 * rectangle measured relative to this object. Update calls ActivateIfHeroAround, which measures
 * the x distance once and passes it to the single-target or two-sided branch. The editor gizmos
 * draw the same radius and zones.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.View.Controllers.ControllerHelpers.Hit;
using CodeBase.Gameplay.Common;
using UnityEngine;
using Zenject;

namespace CodeBase.View.Controllers.Locations
{
    public class ActivateWhilePlayerIsNear : Assets.CodeBase.View.Controllers.ControllerBase
    {
        /// <summary>
        /// Compared only with the x distance to the hero, so vertical separation never matters,
        /// even though the gizmo draws it as a sphere radius.
        /// </summary>
        public                   float                                  LookingDistance      = 6f;
        public                   bool                                   TwoSided;
        public                   GameObject                             Target;
        public                   GameObject                             TargetLeft;
        public                   GameObject                             TargetRight;
        /// <summary>
        /// Set by Zenject in Construct and read every frame, so Update relies on injection having
        /// run first.
        /// </summary>
        private                  CodeBase.View.Controllers.Hero.HeroController _hero;
        public                   RectZone                               ExcludedZone;
        public                   RectZone                               RightExcludedZone;
        public                   RectZone                               LeftExcludedZone;
        public                   bool                                   DisableWhenEnemyAttacking;

        [Inject]
        private void Construct(CodeBase.View.Controllers.Hero.HeroController hero)
        {
            _hero = hero;
        }

        public override void Update()
        {
            base.Update();
            ActivateIfHeroAround();
        }

        private void ActivateIfHeroAround()
        {
            var distanceToHero = DistanceToHero();

            if (TwoSided)
                ActivateInTwoSidedMode(distanceToHero);
            else
                ActivateInSingleTargetMode(distanceToHero);
        }

        /// <summary>
        /// All four conditions must hold for Target to be active; if any fails, Target is switched
        /// off on the same frame.
        /// </summary>
        private void ActivateInSingleTargetMode(float distanceToHero)
        {
            Target.SetActive(!Game.HasActiveDialog && HeroIsAround(distanceToHero) &&
                             !NeedToDisableDuringAttacks() && !HeroInsideExclusionZone(ExcludedZone));
        }

        private void ActivateInTwoSidedMode(float distanceToHero)
        {
            // Any of these global blockers turns both sides off and skips the side and facing
            // checks.
            if (Game.HasActiveDialog || !HeroIsAround(distanceToHero) || NeedToDisableDuringAttacks())
            {
                TargetRight.SetActive(false);
                TargetLeft.SetActive(false);
                return;
            }

            // A negative difference means the hero is to the right of this object. Only the left
            // target may show, and only while the hero's turn direction is negative. Example: this
            // object at x=3 and the hero at x=5 give 3-5=-2.
            if (transform.position.x - _hero.WorldPosition.x < 0)
            {
                TargetRight.SetActive(false);
                TargetLeft.SetActive(_hero.TurnDirection < 0 && !HeroInsideExclusionZone(LeftExcludedZone));
            }
            else
            {
                // The hero is at or to the left of this object, including an exact tie in x. Only
                // the right target may show, and only when the turn direction is zero or positive.
                TargetLeft.SetActive(false);
                TargetRight.SetActive(_hero.TurnDirection >= 0 && !HeroInsideExclusionZone(RightExcludedZone));
            }
        }

        private bool HeroIsAround(float distanceToHero)
        {
            return distanceToHero <= LookingDistance;
        }

        /// <summary>
        /// A null zone never excludes. Otherwise the hero is tested in coordinates relative to this
        /// object: hero at (5,1) and this object at (3,0) give (2,1), which is inside a zone with
        /// Position (0,0) and Size (4,2).
        /// </summary>
        private bool HeroInsideExclusionZone(RectZone excludedZone)
        {
            if (excludedZone == null)
                return false;

            return excludedZone.Inside(_hero.WorldPosition - transform.position);
        }

        private float DistanceToHero() =>
            transform.position.XDistanceTo(_hero.WorldPosition);

        /// <summary>
        /// Scans every active enemy twice: once for a conductor in attack state, and once for an
        /// AutoAttack behaviour in an attack series. An enemy without AutoAttack counts as not
        /// attacking.
        /// </summary>
        private bool NeedToDisableDuringAttacks()
        {
            if (!DisableWhenEnemyAttacking)
                return false;

            return Game.EnemyPack.ActivePack.Exists(x => x.Conductor.IsInAttackState()) ||
                   Game.EnemyPack.ActivePack.Exists(x => x.GetBehaviour<AutoAttack>()?.IsInActiveAttackSeries ?? false);
        }

        private void OnDrawGizmos()
        {
            if (!gameObject.activeInHierarchy)
                return;

            Gizmos.color = new Color(1, 0, 0, 0.3f);

            Gizmos.DrawWireSphere(transform.position, LookingDistance);
            Gizmos.color = Color.white;

            if (!TwoSided && ExcludedZone != null)
                DrawRectZone(ExcludedZone, new Color(0, 1, 0, 0.1f));
            
            if (TwoSided)
            {
                if (RightExcludedZone != null)
                    DrawRectZone(RightExcludedZone, new Color(1, 1, 0, 0.1f));
                
                if (LeftExcludedZone != null)
                    DrawRectZone(LeftExcludedZone, new Color(0, 1, 0, 0.1f));
            }
        }

        private void DrawRectZone(RectZone excludedZone, Color color)
        {
            Gizmos.color = color;
            // Zone Position is the rectangle's lower-left corner, but DrawWireCube takes a centre,
            // so half the size is added. The object position is then added to match the relative
            // test in HeroInsideExclusionZone.
            var position = (Vector3)(excludedZone.Position + excludedZone.Size / 2 + (Vector2)transform.position);
            var size = (Vector3)excludedZone.Size;
            Gizmos.DrawWireCube(position, size);
            Gizmos.color = Color.white;
        }
    }
}
