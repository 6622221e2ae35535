/*
 * Scenario condition that holds when at least Count summons are alive. The injected evaluation
 * system returns an array of alive summons, and its length is compared with Count. With Count 2,
 * three alive summons pass and one fails; Count 0 always passes.
 */
using System;
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class HasAliveSummons : NodeCondition
    {
        public int Count;
        
        private AliveSummonsEvaluationSystem _evaluateSystem;

        [Zenject.Inject]
        public void Construct(ISystemFactory systems) => _evaluateSystem = systems.Create<AliveSummonsEvaluationSystem>();

        public override bool Satisfied(List<AbilityNode> history) => _evaluateSystem.Evaluate().Length >= Count;
    }
}
