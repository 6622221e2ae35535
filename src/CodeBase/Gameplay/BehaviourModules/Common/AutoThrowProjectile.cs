/*
 * Throws custom projectiles after the module is enabled. With WithoutAnimation set, the toss
 * parameters are applied and the projectile is launched directly. Otherwise
 * ThrowCustomProjectiles.Act runs with the parameters, and each additional animator receives the
 * configured trigger.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Common;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Common.Extensions;
using UnityEngine;
using UnityEngine.Serialization;
using Zenject;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    public class AutoThrowProjectile : EnemyDependant
    {
        public ThrowCustomProjectiles ThrowCustomProjectiles;
        public TossProjectileParams TossProjectileParams;
        public bool WithoutAnimation;
        public List<Animator> AdditionalAnimators;
        public string AdditionalAnimatorTrigger;
        public bool SearchInChildren;
        /// <summary>
        /// Hash of AdditionalAnimatorTrigger. It is computed on enable only when animation is used.
        /// </summary>
        private int _additionalAnimatorTriggerHash;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // StartThrow reads _additionalAnimatorTriggerHash and AdditionalAnimators, and both
            // are assigned below this call.
            this.OneFrameWithCoroutine(StartThrow);
            if (WithoutAnimation)
                return;

            _additionalAnimatorTriggerHash = Animator.StringToHash(AdditionalAnimatorTrigger);

            // Replaces the inspector list with every Animator under this object except the
            // conductor's own.
            if (SearchInChildren)
                AdditionalAnimators = GetComponentsInChildren<Animator>().Except(Parent.Conductor.Animator).ToList();

        }

        private void StartThrow()
        {
            if (WithoutAnimation)
            {
                ThrowCustomProjectiles.ApplyParams(TossProjectileParams);
                ThrowCustomProjectiles.LaunchProjectile();
                return;
            }

            ThrowCustomProjectiles.Act(TossProjectileParams);

            // An empty or null list means no extra triggers are fired.
            if (!AdditionalAnimators.IsNullOrEmpty())
            {
                foreach (Animator animator in AdditionalAnimators)
                {
                    animator.SetTrigger(_additionalAnimatorTriggerHash);
                }
            }
        }
    }
}
