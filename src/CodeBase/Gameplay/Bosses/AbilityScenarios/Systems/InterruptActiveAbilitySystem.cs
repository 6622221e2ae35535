/*
 * Reacts to game entities gaining both Affectable and Interrupted, and then resets every active
 * boss ability. The reset clears the ready and active flags and removes any pending delay. The
 * requests themselves are not inspected, so one interrupt or many in the same batch give the same
 * result.
 */
using System.Collections.Generic;
using CodeBase.Common.Systems;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Systems
{
    public class InterruptActiveAbilitySystem : BufferedReactiveSystem<GameEntity, BossEntity>
    {
        private readonly IGroup<BossEntity> _abilities;

        public InterruptActiveAbilitySystem(BossContext bossContext, GameContext game,
            IBossAbilityPicker abilityPicker) : base(1, game) =>
            _abilities = bossContext.GetGroup(BossMatcher.AllOf(BossMatcher.Ability, BossMatcher.ActiveAbility));

        protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) => context
            .CreateCollector(GameMatcher.AllOf(GameMatcher.Affectable, GameMatcher.Interrupted)
                .Added());

        /// <summary>
        /// Rechecks both flags, because either may have been removed between collection and
        /// execution.
        /// </summary>
        protected override bool Filter(GameEntity entity) => entity.isInterrupted && entity.hasAffectable;

        protected override void Execute(List<GameEntity> requests)
        {
            // A snapshot is needed because clearing isActiveAbility removes the entity from the
            // group being iterated.
            foreach (BossEntity ability in _abilities.GetEntities(Buffer))
            {
                ability.isReady = false;
                ability.isActiveAbility = false;

                if (ability.hasDelay)
                {
                    ability.RemoveDelay();
                }
            }
        }
    }
}
