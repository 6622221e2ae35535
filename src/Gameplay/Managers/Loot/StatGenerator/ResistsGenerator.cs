/*
 * Common base for the elemental resist generators. It prices points at 0.05, rolls between 2 and a
 * rarity-scaled cap, and stores each point as one hundredth. It only considers armor: chance C on
 * Light sets, A on Magical sets, none otherwise. Subclasses choose the stat and may add a level
 * threshold.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public abstract class ResistsGenerator : RangedStatGenerator
    {
        private const float BaseValue = 1f;

        protected override float WeightPrice()
        {
            return 0.05f;
        }
        
        protected override float MinValue()
        {
            return 2;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.C,
                ArmorSetType.Magical => StatGeneratedChance.A,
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
            // If ItemRarity converts to 1, rolls run from 2 to 5. Each further rarity step adds 4.
            return 5 + 4 * rarityMultiplier;
        }

        protected override void AddValue(Item item, float value)
        {
            // Four rolled points add 0.04 to the subclass's stat through AddStat.
            AddStat(item, GetStat(), value * BaseValue / 100);
        }
    }
}
