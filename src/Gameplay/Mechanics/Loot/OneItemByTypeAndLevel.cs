/*
 * With probability Chance, picks one random repository item matching the listed types and an
 * inclusive level range, then adds it as an ItemLootable.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Mechanics.Loot.Lootables;
using Mechanics;
using UnityEngine;
using UnityEngine.Scripting;

namespace Gameplay.Mechanics.Loot
{
    [Preserve]
    public class OneItemByTypeAndLevel : ILoot
    {
        public ItemType[] Types = {ItemType.Any};
        public int MinLevel = 1;
        public int MaxLevel = 1;
        public float Chance = 1f;

        public void AddToLoot(List<ILootable> lootList)
        {
            // A roll at or above Chance skips the drop; with Chance 1, almost every roll passes.
            if (Random.Range(0f, 1f) >= Chance) return;

            var setTypes = new HashSet<ItemType>(Types);
            // If Any appears anywhere in Types, the type filter is ignored entirely.
            var any = setTypes.Contains(ItemType.Any);

            var item = Repo.Items
                .All()
                .Where(i => any || setTypes.Contains(i.ItemType))
                .Where(i => i.ItemLevel >= MinLevel)
                .Where(i => i.ItemLevel <= MaxLevel)
                .ToList()
                .PickRandom();

            // Nothing is added when no item was picked.
            if (item != null)
                lootList.Add(new ItemLootable((Assets.CodeBase.StaticData.EntityIds.ItemPrototypeId)item.PrototypeId));
        }
    }
}
