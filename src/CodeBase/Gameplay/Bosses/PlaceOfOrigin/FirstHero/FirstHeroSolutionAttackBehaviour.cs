/*
 * Produces attacks on behalf of the first-hero boss. On awake it fixes a world position and
 * overrides the producer with the boss entity's Affectable and Ripostable. Each attack entity it
 * builds loses its strike sprites path and is placed at that position.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.BehaviourModules.Common;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero
{
    public class FirstHeroSolutionAttackBehaviour : AttackBehaviour
    {
        public Transform AttackPoint;
        private Vector3 _attackPosition;

        protected override void OnAwake()
        {
            base.OnAwake();
            // The position is read once here, so later movement of AttackPoint is ignored. The own
            // transform is used when AttackPoint is unset.
            _attackPosition = AttackPoint ? AttackPoint.position : transform.position;
            // If no first-hero boss entity exists, both arguments are null.
            OverrideProducer(StaticCleaners.GameContext().firstHeroBossEntity?.Affectable,
                StaticCleaners.GameContext().firstHeroBossEntity?.Ripostable);
        }

        protected override AttackEntity SetupAttackEntity()
        {
            var e = base.SetupAttackEntity();

            // Entitas throws when removing an absent component, hence the check.
            if (e.hasStrikeSpritesPath)
                e.RemoveStrikeSpritesPath();

            e.ReplaceWorldPosition(_attackPosition);

            return e;
        }
    }
}
