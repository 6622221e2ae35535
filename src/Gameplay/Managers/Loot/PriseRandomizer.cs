/*
 * Computes an item's sell price from its base price, level, count of nonzero stat and effect
 * modifiers, damage gain over the repository prototype, equipment set type and rarity. Items with
 * no stats or a fixed price simply take their base price. It runs last in ItemStatsGenerator's
 * chain because it depends on what the earlier steps rolled.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace Gameplay.Managers.Loot
{
    public class PriseRandomizer : IStatsRandomizer
    {
        private readonly ItemRepository _itemRepository;

        /// <summary>
        /// Each modifier point adds 27% of the base price, before the set multiplier is applied.
        /// </summary>
        private const float StatMx = 0.27f;
        private const float ItemLevelMx = 1;
        private const float DamageMx = 3;
        private const float SetMx = 1;
        private const float RarityMx = 1;

        /// <summary>
        /// Armor price multiplier by set type; weapons use _weaponSetMx below instead.
        /// </summary>
        private readonly Dictionary<ArmorSetType, float> _armorSetMx = new Dictionary<ArmorSetType, float>
        {
            {ArmorSetType.Heavy, 1f},
            {ArmorSetType.Light, 4f},
            {ArmorSetType.Magical, 8f}
        };

        private readonly Dictionary<ArmorSetType, float> _weaponSetMx = new Dictionary<ArmorSetType, float>
        {
            {ArmorSetType.Heavy, 1f},
            {ArmorSetType.Light, 1f},
            {ArmorSetType.Magical, 1.6f}
        };

        private readonly Dictionary<ItemRarity, float> _rarityMx = new Dictionary<ItemRarity, float>
        {
            {ItemRarity.Common, 1f},
            {ItemRarity.Magical, 1.05f},
            {ItemRarity.Rare, 1.1f},
            {ItemRarity.Unique, 1.15f},
            {ItemRarity.Legendary, 1.2f},
            {ItemRarity.None, 1f},
            {ItemRarity.Set, 1f},
        };

        public PriseRandomizer() => _itemRepository = Repo.Items;

        public void Randomize(Item item)
        {
            if (item.Stats.IsNullOrEmpty())
            {
                item.Price = item.BasePrice;
                return;
            }
            
            if (item.FixedPrice)
            {
                item.Price = item.BasePrice;
                return;
            }
            // The set multiplier is 0 for items without a build type, which cancels the whole
            // modifier bonus and leaves only BasePrice inside ItemPriceByStats.
            float setMx = CalculateSetMx(item);
            Item itemBase = _itemRepository.Get(item.PrototypeId);
            // The damage gain is truncated to an int, so any fractional midpoint gain is dropped.
            int damageUp = (int)DamageUpgrade(item, itemBase);

            // Stat modifiers count half as much as effect modifiers, and entries with a value of
            // zero are ignored.
            int statModsCount = item.Stats.Count(kvp => kvp.Value != 0);
            int effectModsCount = item.Effects?.Count(kvp => kvp.Effect.Value != 0) ?? 0;
            int mandatoryEffectModsCount = item.MandatoryEffects?.Count(kvp => kvp.Effect.Value != 0) ?? 0;

            float ItemPriceByStats()
            {
                return item.BasePrice +
                       ((statModsCount / 2f) + effectModsCount + mandatoryEffectModsCount + (damageUp * DamageMx)) *
                       StatMx * item.BasePrice * setMx;
            }

            // Worked example: BasePrice 100, level 10, 4 stats, 1 effect, damageUp 2, Light armor
            // (multiplier 4), Rare (1.1). Stats price is 100 + (2+1+0+6)·0.27·100·4 = 1072. The
            // raw price is 10 + 1072·1.1 = 1189.2, which truncates to 1189.
            float priceRaw = (item.ItemLevel * ItemLevelMx) + (ItemPriceByStats() * CalculateRarityMx(item));
            item.Price = (int)priceRaw;
        }

        /// <summary>
        /// Common skips the table and always gives 1; other rarities are looked up in _rarityMx.
        /// </summary>
        private float CalculateRarityMx(Item item) => item.ItemRarity != ItemRarity.Common
            ? _rarityMx[item.ItemRarity] * RarityMx
            : 1;

        private float CalculateSetMx(Item item)
        {
            var mx = item.HasBuildType()
                ? item.IsWeapon() ? _weaponSetMx[item.ArmorSetType] : _armorSetMx[item.ArmorSetType]
                : 0;
            return SetMx * mx;
        }

        /// <summary>
        /// Returns the difference in midpoint damage between the rolled item and its prototype. For
        /// example, 10–14 against 8–12 gives 12 − 10 = 2.
        /// </summary>
        private static float DamageUpgrade(Item item, Item itemBase)
        {
            return (item.Stats[StatsMain.MaxDamage] +
                    item.Stats[StatsMain.MinDamage]) / 2 -
                   (itemBase.Stats[StatsMain.MaxDamage] +
                    itemBase.Stats[StatsMain.MinDamage]) / 2;
        }
    }
}
