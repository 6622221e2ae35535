/*
 * Condition that is satisfied when the boss phase reported by an injected evaluation system equals
 * the configured Phase. It is built on TriggerOnceInBattleCondition and implements that base's
 * SatisfiedOnce hook.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class EnteredPhase : TriggerOnceInBattleCondition
    {
        public BossPhase Phase;
        private BossPhaseEvaluationSystem _evaluateBossPhase;

        [Inject]
        public void Construct(ISystemFactory systems) =>
            _evaluateBossPhase = systems.Create<BossPhaseEvaluationSystem>();

        /// <summary>
        /// Compares on every call and ignores history; Construct must have supplied the system
        /// first.
        /// </summary>
        public override bool SatisfiedOnce(List<AbilityNode> history) =>
            _evaluateBossPhase.Evaluate() == Phase;
    }
}
