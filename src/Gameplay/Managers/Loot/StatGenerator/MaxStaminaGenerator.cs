/*
 * Rolls extra maximum stamina for armor and shields. It uses chance A on Light sets and B on every
 * other set type. Rolled points are a percentage of a base stamina that grows with item level.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    /**
     * @see: CharacterMaxStaminaImpl
     */
    public class MaxStaminaGenerator : RangedStatGenerator
    {
        /// <summary>
        /// Holds only the most recent base computed in AddValue and is overwritten on every call.
        /// </summary>
        private float _baseStamina;

        protected override float WeightPrice()
        {
            return 0.13f;
        }

        protected override float MinValue()
        {
            return 2;
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 2 to 3. Each further rarity step adds 2
            // to the cap.
            return 3 + 2 * rarityMultiplier;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.A,
                _ => StatGeneratedChance.B
            };
        }

        public override bool IsSuitableFor(Item item)
        {
            return (item.IsArmor() || item.IsShield()) && base.IsSuitableFor(item);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.MaxStamina;
        }

        protected override void AddValue(Item item, float value)
        {
            // At item level 5 the base is 4 * 5 + 200 = 220, so 3 rolled points add 3 * 220 / 100
            // = 6.6 stamina.
            _baseStamina = (item.ItemLevel - 1) * 5 + 200;
            AddStat(item, StatsMain.MaxStamina, value * _baseStamina / 100);
        }
    }
}
