/*
 * Rolls a percentage increase to a weapon's MinDamage, with chance B only on Heavy sets. It then
 * lifts MaxDamage as needed so the minimum never ends up above the maximum.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;
using UnityEngine;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class MinDamageStatGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.06f;
        }

        protected override float MinValue()
        {
            return 3;
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // Shares MaxDamage's cap formula but starts at 3 points instead of 4, at a higher
            // price per point.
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
            return StatsMain.MinDamage;
        }

        protected override void AddValue(Item item, float value)
        {
            var oldValue = item.Stats[StatsMain.MinDamage];
            // The increase is multiplied onto the current minimum, so 8 with 20 rolled points
            // becomes 9.6.
            var newValue = oldValue * (1f + value / 100f);

            item.Stats[StatsMain.MinDamage] = newValue;
            // Keeps MaxDamage at least equal to the new minimum. A max of 9 against a new min of
            // 9.6 becomes 9.6.
            item.Stats[StatsMain.MaxDamage] = Mathf.Max(item.Stats[StatsMain.MaxDamage], newValue);
        }

        public override float MinWeightRequired(Item item)
        {
            return MinWeightRequiredForOneIncrease(item);
        }
    }
}
