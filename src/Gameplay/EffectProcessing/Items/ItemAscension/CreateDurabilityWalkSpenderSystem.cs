/*
 * Adds up hero walk time reported on item entities and converts it into whole-unit Walking
 * durability steps. Each report entity is flagged Destructed once counted, and any fractional
 * remainder carries over to later runs.
 */
using Entitas;
using System.Collections.Generic;
using UnityEngine;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class CreateDurabilityWalkSpenderSystem : ReactiveSystem<ItemEntity>
    {
        /// <summary>
        /// This holds the leftover walk time below one unit between executions, and it lives as
        /// long as this system instance.
        /// </summary>
        private float _overallWalkTime;

        public CreateDurabilityWalkSpenderSystem(ItemContext attacks) : base(attacks)
        {
        }

        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.HeroWalkTime.Added());

        protected override bool Filter(ItemEntity entity) =>
            entity.hasHeroWalkTime;

        protected override void Execute(List<ItemEntity> entities)
        {
            foreach (ItemEntity itemEntity in entities)
            {
                _overallWalkTime += itemEntity.HeroWalkTime;
                itemEntity.isDestructed = true;
            }

            // With reports of 0.6 and 0.7, the total is 1.3, so this emits step 1 and keeps 0.3.
            if (_overallWalkTime >= 1)
            {
                // At most one entity is emitted per run, carrying the whole part: a total of 2.4
                // gives one entity with step 2.
                float wholeNumber = Mathf.Floor(_overallWalkTime);

                CreateItemEntity
                    .Empty()
                    .AddDurabilitySpender(ItemDurabilitySpender.Walking)
                    .AddDurabilityStep(wholeNumber);

                _overallWalkTime -= wholeNumber;
            }
        }
    }
}
