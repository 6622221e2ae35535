/*
 * Rolls an item's ascension durability. It picks one level entry at random, weighted by
 * GeneratedChance, and copies its durability into both maximum and current durability. Items
 * without ascension levels keep their values.
 */
using Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot
{
    public class AscensionDurabilityRandomizer : IStatsRandomizer
    {
        public void Randomize(Item item)
        {
            Ascension ascension = item.Ascension;
            if (ascension?.LevelsData == null || ascension.LevelsData.Count == 0)
                return;

            DurabilityData randomLevel = ascension.LevelsData.PickRandomWithWeights(a => a.GeneratedChance);

            ascension.MaxDurability = randomLevel.Durability;
            // Current durability is set from the new maximum, so a freshly rolled item starts at
            // full durability.
            ascension.Durability = ascension.MaxDurability;
        }
    }
}
