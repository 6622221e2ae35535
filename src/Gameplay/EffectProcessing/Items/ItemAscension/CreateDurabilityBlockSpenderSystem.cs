/*
 * Collects attacks that newly gain Blocked and turns each batch into one item entity with the
 * Blocking durability spender and a step equal to how many blocked attacks were collected.
 */
using Entitas;
using System.Collections.Generic;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class CreateDurabilityBlockSpenderSystem : ReactiveSystem<AttackEntity>
    {
        public CreateDurabilityBlockSpenderSystem(AttackContext attacks) : base(attacks) { }

        protected override ICollector<AttackEntity> GetTrigger(IContext<AttackEntity> context) =>
            context.CreateCollector(AttackMatcher.Blocked.Added());

        protected override bool Filter(AttackEntity entity) =>
            entity.isBlocked;

        /// <summary>
        /// Entitas only runs Execute when the filtered list is non-empty. Three blocks collected
        /// together give one entity with step 3, not three entities.
        /// </summary>
        protected override void Execute(List<AttackEntity> entities) => 
            CreateItemEntity.Empty().AddDurabilitySpender(ItemDurabilitySpender.Blocking).AddDurabilityStep
                    (entities.Count);
    }
}
