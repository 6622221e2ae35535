/*
 * Rolls RingUpgradeChance points on items that pass IsArmor. It uses chance C on Light sets and S
 * on Magical sets. Points cost 0.08 each and are stored as hundredths.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class RingUpgradeChangeGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.08f;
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
        
        public override bool IsSuitableFor(Item item)
        {
            return item.IsArmor() && base.IsSuitableFor(item);
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 1 to 3. Each further rarity step adds 2.
            return 3 + rarityMultiplier * 2;
        }

        protected override void AddValue(Item item, float value)
        {
            // Three points become 0.03 in RingUpgradeChance.
            AddStat(item, GetStat(), value / 100f);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.RingUpgradeChance;
        }
    }
}
