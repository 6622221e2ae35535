/*
 * Boss-scenario condition that holds when the teleport point reported as active by an evaluation
 * system equals the configured Position. The system comes from the injected factory, so Construct
 * must run before any check.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Teleport;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using UnityEngine;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class ActiveTeleportPointPosition : NodeCondition
    {
        public TeleportPosition Position;
        private ActiveTeleportPointEvaluationSystem _evaluateTeleportPoint;

        [Inject]
        public void Construct(ISystemFactory systems) =>
            _evaluateTeleportPoint = systems.Create<ActiveTeleportPointEvaluationSystem>();

        /// <summary>
        /// Evaluates afresh on every call and ignores the history list; if Construct has not run,
        /// the field is null and this call throws.
        /// </summary>
        public override bool Satisfied(List<AbilityNode> history) =>
            Position == _evaluateTeleportPoint.Evaluate();
    }
}
