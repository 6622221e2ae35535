/*
 * Rolls StaminaRegenFreq points for armor, rings and shields. It uses chance S on Light sets, C on
 * Heavy sets and B otherwise. Points are stored at one tenth each rather than one hundredth.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class StaminaRegenGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.04f;
        }

        protected override float MinValue()
        {
            return 4;
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 4 to 6. Each further rarity step adds 4.
            return 6 + 4 * rarityMultiplier;
        }

        public override StatsMain GetStat()
        {
            return StatsMain.StaminaRegenFreq;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Heavy => StatGeneratedChance.C,
                ArmorSetType.Light => StatGeneratedChance.S,
                _ => StatGeneratedChance.B
            };
        }

        public override bool IsSuitableFor(Item item)
        {
            // The non-short-circuit & evaluates base.IsSuitableFor even when the type check fails.
            // The boolean result is the same as with &&.
            return (item.IsArmor() || item.IsRing() || item.IsShield())
                & base.IsSuitableFor(item);
        }

        protected override void AddValue(Item item, float value)
        {
            // Five rolled points add 0.5 here, ten times the scale of the percentage-style
            // generators.
            AddStat(item, StatsMain.StaminaRegenFreq, value * .10f);
        }
    }
}
