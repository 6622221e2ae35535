/*
 * Condition built on TriggerOnceInBattleCondition that reports the battle as started once an
 * injected entity counter reaches zero. At that moment it also marks the owner's attached entity
 * as having played its opener.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using Gameplay.Components;
using Gameplay.EvaluateSystems;
using Infrastructure.Injection.Systems;
using Zenject;

namespace Gameplay.Bosses.AbilityScenarios.Conditions
{
    [Serializable]
    public class BattleStarted : TriggerOnceInBattleCondition
    {
        private CountMatchingEntitiesSystem<GameEntity> _countMatchingGameEntities;

        [Inject]
        public void Construct(ISystemFactory systems) =>
            _countMatchingGameEntities = systems.Create<CountMatchingEntitiesSystem<GameEntity>>(new object[] { new[] { 62 } });

        public override bool SatisfiedOnce(List<AbilityNode> history)
        {
            // A missing counter makes the comparison null == 0, which is false, so the battle
            // never counts as started.
            bool started = _countMatchingGameEntities?.Evaluate() == 0;

            // Side effect: isOpenerPlayed is set on each satisfied call, and is skipped when the
            // owner has no attached entity.
            if (started)
                Owner.AttachedEntity()?.With(x => x.isOpenerPlayed = true);

            return started;
        }
    }
}
