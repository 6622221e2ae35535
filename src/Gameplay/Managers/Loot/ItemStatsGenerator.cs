/*
 * Builds and rerolls item stats by pushing an item through a fixed chain of IStatsRandomizer
 * steps, each of which mutates the item in place. Items are fetched from the item repository by
 * prototype id and then randomized. Loot entries are rolled against their chance, and only the
 * entries that succeed get a generated item. RegenerateWithNewRarity runs the same chain without
 * the rarity step, so a rarity chosen by the caller is kept.
 */
using System.Collections.Generic;
using System.Linq;
using Data.Stats;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Monsters.Loot;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Managers.Loot.StatGenerator;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot
{
    public class ItemStatsGenerator : IItemStatsGenerator
    {
        /// <summary>
        /// Order matters here. Rarity is rolled first and price last, because PriseRandomizer reads
        /// the rarity, stats, effects and damage that the earlier steps produce.
        /// </summary>
        private readonly List<IStatsRandomizer> _randomizers;
        private readonly ItemRepository _itemRepository;
        /// <summary>
        /// Exposed so callers can reach the rarity step actually in use, whether it was injected or
        /// is the default tier-based one.
        /// </summary>
        public RarityRandomizer RarityRandomizer { get; }
        private WeaponScalingDmgStatConfig _weaponScalingDmgStatConfig;

        public ItemStatsGenerator(WeaponScalingDmgStatConfig weaponScalingDmgStatConfig,
            RarityRandomizer randomizer = null)
        {
            _weaponScalingDmgStatConfig = weaponScalingDmgStatConfig;
            _itemRepository = Repo.Items;
            _randomizers = new List<IStatsRandomizer>
            {
                (RarityRandomizer = randomizer ?? new RarityByTierRandomizer()),
                new AscensionDurabilityRandomizer(),
                new WeightedStatGenerator(),
                new WeaponDmgScaleGenerator(weaponScalingDmgStatConfig),
                new PriseRandomizer()
            };
        }

        /// <summary>
        /// Mutates the given item and returns the same reference; it does not create a copy.
        /// </summary>
        public Item Randomize(Item item)
        {
            foreach (IStatsRandomizer randomizer in _randomizers)
                randomizer.Randomize(item);

            return item;
        }

        public Item GenerateByPrototypeId(ItemPrototypeId prototypeId)
        {
            // An unknown prototype is logged and returns null instead of throwing, so callers may
            // receive null.
            if (_itemRepository.Get(prototypeId) == null)
            {
                Debug.LogError("No item found by prototype :" + prototypeId);
                return null;
            }
            return Randomize(_itemRepository.Get(prototypeId));
        }

        public Item RegenerateWithNewRarity(Item item, ItemRarity rarity)
        {
            // The repository item is used as the base, so stats are rerolled from the prototype
            // rather than from the current item.
            Item itemBase = _itemRepository.Get(item.PrototypeId);

            itemBase.ItemRarity = rarity;

            // The rarity step is left out on purpose; including it would overwrite the rarity
            // assigned just above.
            List<IStatsRandomizer> randomizers = new List<IStatsRandomizer>
            {
                new AscensionDurabilityRandomizer(),
                new WeightedStatGenerator(),
                new WeaponDmgScaleGenerator(_weaponScalingDmgStatConfig),
                new PriseRandomizer()
            };

            foreach (IStatsRandomizer randomizer in randomizers)
                randomizer.Randomize(itemBase);

            return itemBase;
        }

        private LootItem RollLoot(LootItem lootItem)
        {
            // A roll succeeds when the uniform value falls below Chance. For example, with Chance
            // 0.3, rolls of 0 up to just under 0.3 succeed. When the prototype is unknown, Item
            // stays null.
            lootItem.Rolled = Random.Range(0f, 1f) < lootItem.Chance;

            if (lootItem.Rolled)
                lootItem.Item = GenerateByPrototypeId(lootItem.ItemPrototypeId);

            return lootItem;
        }

        /// <summary>
        /// Each LootItem is updated in place, setting Rolled and possibly Item; nothing is
        /// returned.
        /// </summary>
        public void RollLoot(IEnumerable<LootItem> items)
        {
            foreach (LootItem item in items)
                RollLoot(item);
        }

        private LootItem GenerateAndRoll(ItemPrototypeId id, float chance = 1f)
            => RollLoot(new LootItem(id, chance));

        /// <summary>
        /// Every id is wrapped with chance 1, and the result list keeps the input order.
        /// </summary>
        public List<LootItem> GenerateAndRoll(IEnumerable<ItemPrototypeId> prototypeIds)
            => prototypeIds.Select(id => GenerateAndRoll(id)).ToList();
    }
}
