/*
 * Adds loot from a random number of weighted picks between MinCount and MaxCount inclusive. Each
 * picked entry then adds its own loot.
 */
using System.Collections.Generic;
using Common.Extensions;
using Common.Random;
using Gameplay.Mechanics.Loot.Lootables;
using UnityEngine;

namespace Gameplay.Mechanics.Loot
{
    public class RangeLootFromList : ILoot
    {
        public List<LootPickWeight> Items = new List<LootPickWeight>();
        public int MinCount = 1;
        public int MaxCount = 1;

        public void AddToLoot(List<ILootable> lootList)
        {
            if (Items.Count == 0)
                return;

            // The +1 makes MaxCount inclusive.
            var randomizer = Random.Range(MinCount, MaxCount + 1);
            
            // A count of 0, possible when MinCount is 0, adds nothing.
            if (randomizer == 0)
                return;

            foreach (var item in Items.PickRandomsWithWeights<ILoot, LootPickWeight>(randomizer))
                item.AddToLoot(lootList);
        }

        /// <summary>
        /// Adapts a loot entry and its PickWeight to the IWeightable interface used by the weighted
        /// picker.
        /// </summary>
        [System.Serializable]
        public class LootPickWeight : IWeightable<ILoot>
        {
            public ILoot Loot;
            public float Weight => PickWeight;
            public ILoot Item => Loot;
            public float PickWeight = 1f;
        }
    }
}
