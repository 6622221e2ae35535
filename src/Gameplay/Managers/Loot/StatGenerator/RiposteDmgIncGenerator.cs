/*
 * Rolls RiposteDmgInc points, offered only on Light sets at chance S. It does not override
 * IsSuitableFor, so any item type qualifies.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class RiposteDmgIncGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.07f;
        }

        protected override float MinValue()
        {
            return 2;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.S,
                _ => StatGeneratedChance.None
            };
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 2 to 3. Each further rarity step adds 3.
            return 3 + 3 * rarityMultiplier;
        }

        protected override void AddValue(Item item, float value)
        {
            // Points are stored as hundredths: 3 points add 0.03.
            AddStat(item, GetStat(), value / 100f);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.RiposteDmgInc;
        }
    }
}
