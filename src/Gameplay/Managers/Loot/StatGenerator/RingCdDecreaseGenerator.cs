/*
 * Rolls SpellCdDecrease points on items that pass IsArmor, and only for Light sets, at chance S.
 * Every other set type gets None. Points cost 0.05 each and are stored as hundredths.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class RingCdDecreaseGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.05f;
        }
        
        protected override float MinValue()
        {
            return 2;
        }
        
        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 2 to 5. Each further rarity step adds 4.
            return 5 + 4 * rarityMultiplier;
        }
        
        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.S,
                _ => StatGeneratedChance.None
            };
        }
        
        public override bool IsSuitableFor(Item item)
        {
            // The filter checks IsArmor only, so other item types get no chance from
            // GeneratedWeight.
            return item.IsArmor() && base.IsSuitableFor(item);
        }

        protected override void AddValue(Item item, float value)
        {
            // Six points become 0.06 before AddStat rounds and accumulates them.
            AddStat(item, GetStat(), value / 100f);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.SpellCdDecrease;
        }
    }
}
