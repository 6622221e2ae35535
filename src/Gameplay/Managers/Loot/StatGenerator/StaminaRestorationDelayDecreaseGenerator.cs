/*
 * Rolls StaminaRestorationDelayDecrease points at 0.03 weight each on any item type. It is offered
 * only on Light sets, at chance A.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class StaminaRestorationDelayDecreaseGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.03f;
        }

        protected override float MinValue()
        {
            return 3;
        }

        public override StatGeneratedChance StatChanceByArmorSetType(ArmorSetType type)
        {
            return type switch
            {
                ArmorSetType.Light => StatGeneratedChance.A,
                _ => StatGeneratedChance.None
            };
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 3 to 6. Each further rarity step adds 5,
            // the widest growth among these generators.
            return 6 + 5 * rarityMultiplier;
        }

        protected override void AddValue(Item item, float value)
        {
            // Points are stored as hundredths, so 6 points add 0.06.
            AddStat(item, GetStat(), value / 100f);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.StaminaRestorationDelayDecrease;
        }
    }
}
