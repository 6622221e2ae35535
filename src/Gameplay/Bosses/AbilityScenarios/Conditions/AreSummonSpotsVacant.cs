/*
 * Holds only when every listed ally position is among the vacant summon points from the evaluation
 * system. SummonNode builds one of these conditions for its own position.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class AreSummonSpotsVacant: NodeCondition
    {
        public List<AllyPosition> Positions;
        
        private VacantSummonPointsEvaluationSystem _evaluateVacantSpots;

        [Inject]
        public void Construct(ISystemFactory systems) => 
            _evaluateVacantSpots = systems.Create<VacantSummonPointsEvaluationSystem>();

        /// <summary>
        /// With vacant points A and B, Positions [A] gives true and [A, C] gives false. An empty
        /// list gives true.
        /// </summary>
        public override bool Satisfied(List<AbilityNode> history) =>
            Positions.All(allyPosition =>
                _evaluateVacantSpots.Evaluate().Find(x => 
                    x.AllyPosition == allyPosition) != null);
    }
}
