/*
 * Drops one item of a fixed prototype. The item is generated through the context's
 * ItemStatsGenerator, so rarity, stats and price are rolled at drop time.
 */
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class ItemLootable : ILootable
    {
        public ItemPrototypeId ItemPrototypeId;

        public ItemLootable()
        {
        }
        
        public ItemLootable(ItemPrototypeId itemPrototypeId) => 
            ItemPrototypeId = itemPrototypeId;

        /// <summary>
        /// The generated item is added as returned, one per Drop call.
        /// </summary>
        public void Drop(LootContainer lootContainer, ILootContext lootContext)
        {
            var item = lootContext.ItemStatsGenerator.GenerateByPrototypeId(ItemPrototypeId);

            lootContainer.Items.Add(item);
        }
    }
}
