/*
 * Rolls a percentage increase to a weapon's existing MaxDamage. It is offered only to weapons, and
 * with chance B only on Heavy armor sets. The increase is multiplied onto the current value rather
 * than added through AddStat.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class MaxDamageStatGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.048f;
        }

        protected override float MinValue()
        {
            return 4;
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 4 to 6. Each further rarity step raises
            // the cap by 3.
            return 6 + 3 * rarityMultiplier;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Heavy => StatGeneratedChance.B,
                _ => StatGeneratedChance.None
            };
        }

        public override bool IsSuitableFor(Item item)
        {
            return item.IsWeapon() && base.IsSuitableFor(item);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.MaxDamage;
        }

        protected override void AddValue(Item item, float value)
        {
            // The value is written back directly without AddStat, so it skips AddStat's
            // three-decimal rounding. An old value of 10 with 5 rolled points becomes 10 * 1.05 =
            // 10.5.
            var oldValue = item.Stats[StatsMain.MaxDamage];
            var newValue = oldValue * (1f + value / 100f);
            
            item.Stats[StatsMain.MaxDamage] = newValue;
        }

        public override float MinWeightRequired(Item item)
        {
            // Asks for enough weight to move the existing damage by at least 0.51 rather than just
            // the minimum roll.
            return MinWeightRequiredForOneIncrease(item);
        }
    }
}
