/*
 * Drops one generated stack of a fixed prototype with a random quantity.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine.Scripting;
using UnityEngine;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class StackableItemLootable : ILootable
    {
        public ItemPrototypeId ItemPrototypeId;
        public int MinAmount;
        public int MaxAmount;
        
        public void Drop(LootContainer lootContainer, ILootContext lootContext)
        {
            // The +1 makes MaxAmount inclusive, so Min 1 and Max 3 give 1, 2 or 3.
            var quantity = Random.Range(MinAmount, MaxAmount + 1);
            var item = lootContext.ItemStatsGenerator.GenerateByPrototypeId(ItemPrototypeId);
            // Quantity is set after generation, overriding whatever quantity the generator
            // produced.
            item.Quantity = quantity;

            lootContainer.Items.Add(item);
        }
    }
}
