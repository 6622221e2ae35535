/*
 * Rolls SpellPower points at 0.12 weight each on any item type, since IsSuitableFor is not
 * overridden. It uses chance C on Light sets and S on Magical sets.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class SpellPowerGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.12f;
        }

        protected override float MinValue()
        {
            return 1;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.C,
                ArmorSetType.Magical => StatGeneratedChance.S,
                _ => StatGeneratedChance.None
            };
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 1 to 2. Each further rarity step adds 2,
            // so the range stays narrow.
            return 2 + 2 * rarityMultiplier;
        }

        protected override void AddValue(Item item, float value)
        {
            // Two points add 0.02 to SpellPower.
            AddStat(item, GetStat(), value / 100f);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.SpellPower;
        }
    }
}
