/*
 * Condition that compares the owner's current HP percentage with a fixed threshold, using the
 * selected comparison operator.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class BossHpPercentageCondition : NodeCondition
    {
        /// <summary>
        /// FormerlySerializedAs lets values saved under the field name Conparison load into
        /// Comparison.
        /// </summary>
        [FormerlySerializedAs("Conparison")] public ConditionComparison Comparison;
        public float HpPercentage;

        public override bool Satisfied(List<AbilityNode> history)
        {
            // The value is read once, so every branch compares the same number; it must be in the
            // same units as HpPercentage.
            float currentHealth = Owner.CurrentHpPercentage;

            switch (Comparison)
            {
                case ConditionComparison.Equals:
                    // Mathf.Epsilon is the smallest positive float, so this is effectively exact
                    // equality: 50 against 49.999 gives false.
                    return Math.Abs(currentHealth - HpPercentage) < Mathf.Epsilon;

                case ConditionComparison.GreaterThan:
                    return currentHealth > HpPercentage;

                case ConditionComparison.LesserThan:
                    return currentHealth < HpPercentage;

                case ConditionComparison.GreaterOrEqualThan:
                    return currentHealth >= HpPercentage;

                case ConditionComparison.LesserOrEqualThan:
                    return currentHealth <= HpPercentage;
            }

            // Reached only for a Comparison value not handled above, and such a value never
            // satisfies the condition.
            return false;
        }
    }
}
