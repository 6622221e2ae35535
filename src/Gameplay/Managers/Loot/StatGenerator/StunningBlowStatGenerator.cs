/*
 * Rolls StunningBlow points only for weapons whose type is Mace or Hammer, at 0.09 weight each,
 * stored as hundredths. The weapon check lives in Prepare, so GeneratedWeight still gives chance C
 * for any item.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot.StatGenerator
{
    public class StunningBlowStatGenerator : RangedStatGenerator
    {
        protected override float WeightPrice()
        {
            return 0.09f;
        }

        protected override float MinValue()
        {
            return 1;
        }

        protected override float MaxValue(Item item)
        {
            var rarityMultiplier = (int)item.ItemRarity - 1;
            // If ItemRarity converts to 1, rolls run from 1 to 2. Each further rarity step adds
            // only 1.
            return 2 + rarityMultiplier;
        }

        public override StatsMain GetStat()
        {
            return StatsMain.StunningBlow;
        }
        
        public override bool Prepare(Item item)
        {
            if (item is Weapon weapon)
            {
                if (weapon.WeaponType == WeaponType.Mace || weapon.WeaponType == WeaponType.Hammer)
                {
                    return base.Prepare(item);
                }
            }

            // Returning false here skips base.Prepare, leaving the cached point window from
            // whatever item was prepared last.
            return false;
        }

        protected override void AddValue(Item item, float value)
        {
            // Two points add 0.02 to StunningBlow.
            AddStat(item, StatsMain.StunningBlow, value / 100);
        }
    }
}
