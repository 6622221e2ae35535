/*
 * Rolls magic find for an item: each point costs 0.012 weight and the roll runs from 1 up to a cap
 * that grows with rarity. Item types are filtered in Prepare rather than IsSuitableFor, so
 * GeneratedWeight still gives the base chance C for any item type.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using UnityEngine;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    /**
     * @see: CharacterMagicFindStat
     */
    public class MagicFindStatGenerator : RangedStatGenerator
    {
        private const float BaseValue = 1f;

        protected override float WeightPrice()
        {
            return 0.012f;
        }

        protected override float MinValue()
        {
            return 1;
        }

        protected override float MaxValue(Item item)
        {
            // If ItemRarity converts to 1, the multiplier is 0 and the cap is 15. Each further
            // rarity step adds 9.
            var rarityMultiplier = (int)item.ItemRarity - 1;
            return 15 + 9 * rarityMultiplier;
        }

        public override bool Prepare(Item item)
        {
            return (item.IsArmor() || item.IsRing() || item.IsWeapon() || item.IsShield())
                && base.Prepare(item);
        }

        public override StatsMain GetStat()
        {
            return StatsMain.MagicFind;
        }

        protected override void AddValue(Item item, float value)
        {
            // With BaseValue 1, seven rolled points become 0.07, which AddStat rounds and adds to
            // any existing value.
            AddStat(item, StatsMain.MagicFind, value * BaseValue / 100);
        }
    }
}
