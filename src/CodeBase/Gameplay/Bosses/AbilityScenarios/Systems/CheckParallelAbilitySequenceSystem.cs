/*
 * On each execution, asks the ability picker for the next parallel ability. It does so only when
 * the boss has abilities and none of them is an active parallel one, so a new parallel pick waits
 * until the current one is no longer active.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Systems
{
    public class CheckParallelAbilitySequenceSystem : BufferedExecuteSystem<BossEntity>
    {
        private readonly IGroup<BossEntity> _abilities;
        private readonly IBossAbilityPicker _abilityPicker;
        private readonly IGroup<BossEntity> _activeParallelAbilities;

        public CheckParallelAbilitySequenceSystem(BossContext bossContext, IBossAbilityPicker abilityPicker) : base(16)
        {
            _abilityPicker = abilityPicker;
            _abilities = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.BossDependant, BossMatcher.Ability));
            _activeParallelAbilities = bossContext.GetGroup(BossMatcher.AllOf(
                BossMatcher.BossDependant,
                BossMatcher.ActiveAbility,
                BossMatcher.Parallel));
        }

        public override void Execute()
        {
            if (_abilities.count > 0 && _activeParallelAbilities.count == 0)
            {
                // GetEntities fills the reused Buffer list instead of allocating a new array on
                // every execution.
                _abilityPicker.CheckNextParallelAbility(_abilities.GetEntities(Buffer));
            }
        }
    }
}
