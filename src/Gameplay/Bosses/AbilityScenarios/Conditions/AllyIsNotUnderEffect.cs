/*
 * Condition that holds while the chosen ally does not carry the given effect. The check itself is
 * delegated to an evaluation system built from Ally, Effect and AppliedBy.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using UnityEngine;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class AllyIsNotUnderEffect : NodeCondition
    {
        public EffectTypeId Effect;
        public AllyPosition Ally;
        
        [Tooltip("Constrain to only applied by another effect")]
        public EffectTypeId AppliedBy;
        private AllyHasStatusEvaluationSystem _evaluateAllyStatus;

        /// <summary>
        /// Ally, Effect and AppliedBy are read once here, in that order, as construction arguments;
        /// changing them afterwards does not reach the system already created.
        /// </summary>
        [Inject]
        public void Construct(ISystemFactory systems) => 
            _evaluateAllyStatus = systems.Create<AllyHasStatusEvaluationSystem>(new object[] { Ally, Effect, AppliedBy });

        /// <summary>
        /// Negates the system's result, so any status the system reports makes this condition fail.
        /// </summary>
        public override bool Satisfied(List<AbilityNode> history) =>
            !_evaluateAllyStatus.Evaluate();
    }
}
