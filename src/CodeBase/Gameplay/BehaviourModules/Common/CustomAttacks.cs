/*
 * Plays one configured attack. PlayAttack sets the monster's minimum and maximum damage to
 * AttackSettings.Damage and starts an attack at a random entry of AttackIndices with the settings'
 * effects. It then fires the trigger on each additional animator. With AttackOnEnabled set,
 * PlayAttack is queued whenever the module is enabled.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Common;
using Gameplay.BehaviourModules.Common;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    public class CustomAttacks : EnemyDependant
    {
        public AttackBehaviour AttackBehaviour;
        public AttackSettings AttackSettings;
        public List<int> AttackIndices;
        public List<Animator> AdditionalAnimators;
        public string AdditionalAnimatorTrigger;
        public bool SearchInChildren;
        private int _additionalAnimatorTriggerHash;
        public bool AttackOnEnabled;

        protected override void OnEnabled()
        {
            base.OnEnabled();
            // The queued action checks AttackOnEnabled when it runs, not when it is queued.
            this.OneFrameWithCoroutine(() =>
            {
                if (AttackOnEnabled)
                    PlayAttack();
            });
            _additionalAnimatorTriggerHash = Animator.StringToHash(AdditionalAnimatorTrigger);

            // Replaces the inspector list with every Animator in the children except the
            // conductor's own.
            if (SearchInChildren)
                AdditionalAnimators = GetComponentsInChildren<Animator>().Except(Parent.Conductor.Animator).ToList();
        }

        public void PlayAttack()
        {
            // Both damage bounds get the same base, so a Damage of 25 gives a range of 25 to 25.
            Monster.MinDamage.Base = AttackSettings.Damage;
            Monster.MaxDamage.Base = AttackSettings.Damage;
            // The attack index is drawn at random from AttackIndices.
            AttackBehaviour.StartAttack(AttackIndices.PickRandom(), AttackSettings.Effects);
            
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
