/*
 * Scenario condition that reports whether the chosen ally is casting. Zenject calls Construct,
 * which builds an evaluation system from Ally. Satisfied ignores the history and returns that
 * system's result, so Construct must run before Satisfied or _evaluate is null.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using CodeBase.Gameplay.EvaluateSystems;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Infrastructure.Injection.Systems;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class AllyIsCasting : NodeCondition
    {
        public AllyPosition Ally;
        
        private AllyIsCastingEvaluationSystem _evaluate;

        [Zenject.Inject]
        public void Construct(ISystemFactory systems) =>
            _evaluate = systems.Create<AllyIsCastingEvaluationSystem>(Ally);
        
        public override bool Satisfied(List<AbilityNode> history) => _evaluate.Evaluate();
    }
}
