/*
 * On each execute, creates one next-ability request entity unless an ability is active, a request
 * is already pending or the boss is stunned. As a result, at most one request is pending at a
 * time.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Bosses.Midgets;
using UnityEngine;

namespace Gameplay.Bosses.AbilityScenarios.Systems
{
    public class RequestNextAbilitySequenceSystem : BufferedExecuteSystem<BossEntity>
    {
        private readonly IGroup<BossEntity> _activeAbilities;
        private readonly IGroup<GameEntity> _abilityOwners;
        private readonly IGroup<BossEntity> _requests;

        public RequestNextAbilitySequenceSystem(BossContext bossContext, GameContext game)
        {
            _activeAbilities = bossContext.GetGroup(BossMatcher.AllOf(
                BossMatcher.ActiveAbility,
                BossMatcher.BossDependant));
            _requests = bossContext.GetGroup(BossMatcher.NextAbilityNodeRequest);
            _abilityOwners = game.GetGroup(GameMatcher
                .AllOf(GameMatcher.Boss, GameMatcher.Affectable));
        }

        public override void Execute()
        {
            foreach (GameEntity owner in _abilityOwners) 
            {
                // Entitas groups update as soon as the flag is set. After the first owner creates
                // a request, the next owner sees it pending and the loop returns, ending the whole
                // pass.
                if (_activeAbilities.count > 0 ||
                    _requests.count > 0 ||
                    owner.Affectable.State.IsStunned)
                    return;
                
                Debug.Log("NextAbilityNodeRequest");
                CreateBossEntity.Empty().isNextAbilityNodeRequest = true;
            }
        }
    } 
}
