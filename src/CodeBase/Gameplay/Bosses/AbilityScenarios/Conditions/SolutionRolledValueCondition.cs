/*
 * Scenario condition that compares a value from an injected evaluation system with the configured
 * RolledValue, using the chosen Comparison. Construct must run before Satisfied, because the
 * evaluation system is created there.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Gameplay.Bosses;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class SolutionRolledValueCondition : NodeCondition
    {
        public ConditionComparison Comparison;
        public int RolledValue;
        private ActiveSolutionValueEvaluationSystem _evaluateRolledValue;
        
        [Zenject.Inject]
        public void Construct(ISystemFactory systems) =>
            _evaluateRolledValue = systems.Create<ActiveSolutionValueEvaluationSystem>();

        public override bool Satisfied(List<AbilityNode> history)
        {
            int rolledValue = _evaluateRolledValue.Evaluate();

            // The evaluated value is the left operand. With GreaterThan and RolledValue 3, an
            // evaluated 5 passes and an evaluated 3 fails. Any comparison value not listed here
            // makes the condition false.
            switch (Comparison)
            {
                case ConditionComparison.Equals:
                    return rolledValue == RolledValue;
                case ConditionComparison.GreaterThan:
                    return rolledValue > RolledValue;
                case ConditionComparison.LesserThan:
                    return rolledValue < RolledValue;
                case ConditionComparison.GreaterOrEqualThan:
                    return rolledValue >= RolledValue;
                case ConditionComparison.LesserOrEqualThan:
                    return rolledValue <= RolledValue;
                default:
                    return false;
            }
        }
    }
}
