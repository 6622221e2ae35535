/*
 * Drops one item picked from a list of prototype ids, then generates its stats through the
 * context's generator.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot.Lootables
{
    [Preserve]
    public class RandomItemLootable : ILootable
    {
        public List<ItemPrototypeId> Items = new List<ItemPrototypeId>();

        public void Drop(LootContainer lootContainer, ILootContext lootContext)
        {
            // An empty list drops nothing instead of calling the generator.
            if (Items.IsNullOrEmpty()) return;

            var itemId = Items.PickRandom();
            var item = lootContext.ItemStatsGenerator.GenerateByPrototypeId(itemId);
            lootContainer.Items.Add(item);
        }
    }
}
