/*
 * Condition that holds when none of the listed ally positions appears among the vacant summon
 * points reported by an evaluation system, meaning every listed spot is occupied.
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
    public class AreSummonSpotsNotVacant : NodeCondition
    {
        public List<AllyPosition> Positions;
        
        private VacantSummonPointsEvaluationSystem _evaluateVacantSpots;

        [Inject]
        public void Construct(ISystemFactory systems) => 
            _evaluateVacantSpots = systems.Create<VacantSummonPointsEvaluationSystem>();

        /// <summary>
        /// Evaluate is called again for each position. An empty Positions list makes All return
        /// true, and a null list throws.
        /// </summary>
        public override bool Satisfied(List<AbilityNode> history) =>
            Positions.All(position => 
                _evaluateVacantSpots.Evaluate().Find(x => x.AllyPosition == position) == null);
    }
}
