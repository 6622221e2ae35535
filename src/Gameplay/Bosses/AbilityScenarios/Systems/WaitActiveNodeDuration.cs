/*
 * Clears ActiveAbility once an entity stops matching ActiveAbility plus Delay and has no Delay
 * left.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Bosses.AbilityScenarios.Systems
{
    public class WaitActiveNodeDuration : ReactiveSystem<BossEntity>
    { 
        public WaitActiveNodeDuration(BossContext bossContext) : base(bossContext) {}

        protected override ICollector<BossEntity> GetTrigger(IContext<BossEntity> context) => 
            context.CreateCollector(
                BossMatcher.AllOf(BossMatcher.ActiveAbility, BossMatcher.Delay).Removed());

        /// <summary>
        /// Entities that left the match by losing ActiveAbility while keeping Delay are skipped.
        /// </summary>
        protected override bool Filter(BossEntity entity) => 
            !entity.hasDelay;

        protected override void Execute(List<BossEntity> entities)
        {
            foreach (var boss in entities) 
                boss.isActiveAbility = false;
        }
    }
}
