/*
 * Chooses rarity thresholds by item level instead of the fixed defaults, giving higher levels
 * better odds.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using System.Linq;

namespace Gameplay.Managers.Loot
{
    public class RarityByTierRandomizer : RarityRandomizer
    {
        /// <summary>
        /// Level ranges are inclusive and checked in order. Levels outside every range, such as 0,
        /// fall back to the base class defaults.
        /// </summary>
        private readonly ChancesByTiers[] _chancesByTiersArray =
        {
            new ChancesByTiers(1, 5, 0.25f, 0.5f),
            new ChancesByTiers(6, 9, 0.35f, 0.65f),
            new ChancesByTiers(10, 13, 0.45f, 0.8f),
            new ChancesByTiers(14, 100500, 0.6f, 0.95f)
        };

        /// <summary>
        /// The returned pair acts as cumulative thresholds. At level 3, (0.25, 0.5) means 25% Rare,
        /// 25% Magical and 50% Common before magic find.
        /// </summary>
        protected override (float, float) Chances(Item item) =>
            _chancesByTiersArray.FirstOrDefault(c => c.Suitable(item)) is ChancesByTiers chancesByTiers
                ? (chancesByTiers.RareChance, chancesByTiers.MagicChance)
                : base.Chances(item);

        private class ChancesByTiers
        {
            public readonly float RareChance;
            public readonly float MagicChance;
            private readonly int _minTier;
            private readonly int _maxTier;

            public ChancesByTiers(int minTier, int maxTier, float rareChance, float magicChance)
            {
                RareChance = rareChance;
                MagicChance = magicChance;

                _minTier = minTier;
                _maxTier = maxTier;
            }

            /// <summary>
            /// Both bounds are inclusive, so level 5 matches the first tier and level 6 the second.
            /// </summary>
            public bool Suitable(Item item) =>
                item.ItemLevel >= _minTier && item.ItemLevel <= _maxTier;
        }
    }
}
