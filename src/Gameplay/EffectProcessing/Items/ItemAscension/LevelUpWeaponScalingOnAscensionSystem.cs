/*
 * Reacts to the same LeveledUp trigger as the ascension level-up and passes the item's ascension
 * level to every damage scaling entry of that item. Items without damage scaling are left
 * unchanged.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.ItemEffects;
using CodeBase.StaticData;
using Entitas;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class LevelUpWeaponScalingOnAscensionSystem : ReactiveSystem<ItemEntity>
    {
        public LevelUpWeaponScalingOnAscensionSystem(ItemContext items) : base(items) { }

        protected override ICollector<ItemEntity> GetTrigger(IContext<ItemEntity> context) =>
            context.CreateCollector(ItemMatcher.LeveledUp.Added());

        protected override bool Filter(ItemEntity entity) =>
            entity.isLeveledUp && entity.hasAscension && entity.hasItem;

        protected override void Execute(List<ItemEntity> entities)
        {
            foreach (ItemEntity itemEntity in entities) 
                ProcessItem(itemEntity.Item);
        }

        /// <summary>
        /// The level is read from the Item's own Ascension, and a null DamageScaling list is
        /// treated as having nothing to scale.
        /// </summary>
        private void ProcessItem(Item item)
        {
            if (item.DamageScaling == null) return;
            foreach (IStatsScaling statsScaling in item.DamageScaling) 
                statsScaling.AscensionLevelUp(item.Ascension.Level);
        }
    }
}
