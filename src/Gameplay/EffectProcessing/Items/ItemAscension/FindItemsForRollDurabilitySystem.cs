/*
 * For each item entity that has a durability spender, looks up that spender's cost list. For every
 * cost whose item type the gear controller returns an item for, it creates a fresh item entity
 * flagged as a durability roll request. That entity carries the item's id, the item itself, its
 * ascension, and a step equal to the cost times the spender's step. The spender is then marked
 * destructed, so it is handled only once.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Mechanics.Items.Durability;
using Entitas;
using Gameplay.EffectProcessing.Affection.StatChanges;
using Infrastructure.Injection;

using Assets.CodeBase.View.Controllers.Gear;

using CodeBase.Infrastructure.Systems;

namespace Gameplay.EffectProcessing.Items.ItemAscension
{
    public class FindItemsForRollDurabilitySystem : BufferedExecuteSystem<ItemEntity>
    {
        readonly IGroup<ItemEntity> _durabilitySpenders;

        LazyResolve<GearController> _gear;

        DurabilityPriceList _durabilityPriceList;
        public FindItemsForRollDurabilitySystem(ItemContext items,
            LazyResolve<GearController> gear,
            DurabilityPriceList durabilityPriceList)
        {
            _gear = gear;
            _durabilityPriceList = durabilityPriceList;
            _durabilitySpenders = items.GetGroup(ItemMatcher.AllOf(ItemMatcher.DurabilitySpender));
        }

        public override void Execute()
        {
            foreach (ItemEntity itemEntity in _durabilitySpenders)
            {
                var list = _durabilityPriceList.DataBySpender(itemEntity.DurabilitySpender);
                if (list != null)
                {
                    // Missing steps default to 1, so a cost of 2 becomes a roll step of 2, and
                    // with a step of 3 it becomes 6.
                    float amount = itemEntity.hasDurabilityStep ? itemEntity.DurabilityStep : 1;
                    ProcessSpender(list, amount);
                }

                // The spender is marked destructed even when no price list exists, so spenders
                // with no list are still consumed.
                itemEntity.isDestructed = true;
            }
        }

        void ProcessSpender(List<DurabilityCost> listOfCost, float amount)
        {
            foreach (DurabilityCost data in listOfCost)
            {
                // A null item skips this cost and creates no roll request.
                var item = _gear.Value.GetItem(data.ItemType);

                if (item != null)
                {
                    CreateItemEntity
                        .Empty()
                        .AddId(item.InstanceId)
                        .AddItem(item)
                        .AddAscension(item.Ascension)
                        .AddDurabilityStep(data.Cost * amount)
                        .isDurabilityRollRequest = true;
                }
            }
        }

    }
}
