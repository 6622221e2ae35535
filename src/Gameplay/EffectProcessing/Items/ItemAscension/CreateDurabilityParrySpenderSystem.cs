/*
 * Collects attacks that newly gain Parried and emits one item entity per batch, with the Parrying
 * durability spender and a step equal to the number of parried attacks in that batch.
 */
using Entitas;
using System.Collections.Generic;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class CreateDurabilityParrySpenderSystem : ReactiveSystem<AttackEntity>
    {
        public CreateDurabilityParrySpenderSystem(AttackContext attacks) : base(attacks) { }

        protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
            context.CreateCollector(AttackMatcher.Parried.Added());

        protected override bool Filter(AttackEntity entity) =>
            entity.isParried;

        /// <summary>
        /// Four parries collected between runs become a single entity with step 4; an empty batch
        /// never reaches Execute.
        /// </summary>
        protected override void Execute(List<AttackEntity> entities) => 
                    CreateItemEntity.Empty().AddDurabilitySpender(ItemDurabilitySpender.Parrying).AddDurabilityStep
                        (entities.Count);
    }
}
