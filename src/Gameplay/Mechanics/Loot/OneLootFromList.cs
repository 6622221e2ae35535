/*
 * Picks exactly one entry from a weighted list and lets it add its loot. A pick is drawn over the
 * total weight, and entries are walked with a running sum.
 */
using System.Collections.Generic;
using System.Linq;
using Gameplay.Mechanics.Loot.Lootables;
using UnityEngine;
using Zenject.Internal;

namespace Gameplay.Mechanics.Loot
{
    [Preserve]
    public class OneLootFromList : ILoot
    {
        public List<LootWithWeight> Items = new List<LootWithWeight>();
        
        public void AddToLoot(List<ILootable> lootList)
        {
            if (Items.Count == 0)
                return;
            
            var allWeight = Items.Sum(l => l.Weight);
            var pick = Random.Range(0, allWeight);
            var accumulatedWeight = 0f;
            // The loop skips the last entry, so any pick past the earlier sums lands on the last
            // entry. With weights 1 and 3, a pick of 2.5 exceeds 1 and selects the second entry.
            for (var i = 0; i < Items.Count - 1; i++)
            {
                accumulatedWeight += Items[i].Weight;
                if (pick > accumulatedWeight)
                    continue;

                Items[i].Loot.AddToLoot(lootList);

                return;
            }

            Items.Last().Loot.AddToLoot(lootList);
        }
    }
}
