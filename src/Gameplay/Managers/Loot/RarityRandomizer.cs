/*
 * Rolls an item's rarity as Rare, Magical or Common from one uniform value checked against two
 * cumulative thresholds. The player's MagicFind stat scales those thresholds up. Items flagged
 * FixedRarity are left alone.
 */
using UnityEngine;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay;
using Mechanics;

namespace Gameplay.Managers.Loot
{
    public class RarityRandomizer : IStatsRandomizer
    {
        private const float RareChanceDefault = 0.25f;
        private const float MagicChanceDefault = 0.55f;

        public float RareChance { get; set; } = RareChanceDefault;
        public float MagicChance { get; set; } = MagicChanceDefault;

        public void Randomize(Item item)
        {
            if (item.FixedRarity)
                return;

            RandomizeRarity(item);
        }

        private void RandomizeRarity(Item item)
        {
            // One roll is shared by both checks, so the Magical band is the part of the range
            // above rareChance.
            float random = Random.Range(0f, 1f);
            float magicFind = 1 + MagicFindStat();
            (float rareChance, float magicChance) = Chances(item);

            // Example: MagicFind 0.2 gives thresholds 0.3 and 0.66. A roll of 0.5 becomes Magical,
            // and a roll of 0.7 becomes Common.
            if (random <= rareChance * magicFind)
                item.ItemRarity = ItemRarity.Rare;
            else if (random <= magicChance * magicFind)
                item.ItemRarity = ItemRarity.Magical;
            else
                item.ItemRarity = ItemRarity.Common;
        }

        /// <summary>
        /// Hook for subclasses to supply thresholds per item; the default uses the settable
        /// properties.
        /// </summary>
        protected virtual (float, float) Chances(Item item) => (RareChance, MagicChance);

        /// <summary>
        /// Without a player, magic find is 0 and the thresholds stay unscaled.
        /// </summary>
        private float MagicFindStat() => Player.Get == null
            ? 0
            : Player.Get.Stats[StatsMain.MagicFind].Effective;
    }
}
