/*
 * Rolls random rarity, stats, an effect and elemental damage onto items with UnityEngine.Random.
 * Randomize runs the steps in order: rarity from the player's MagicFind unless fixed, then stat
 * adjustments and extra stats unless fixed, then an effect unless fixed, and last a try at adding
 * blood damage. Extra stats come from a pool built once from every StatsMain value minus an
 * excluded list, while weapons use a fixed list of damage stats. On-hit and elemental stats go
 * only onto weapons, with at most one from each group.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.EffectProcessing;
using Mechanics;
using UnityEngine;

namespace Assets.CodeBase.Gameplay.Managers
{
    public static class ItemGeneratorDeprecated
    {
        private const float UniqueChance = 0.01f;
        private const float RareChance = 0.05f;
        private const float MagicChance = 0.2f;

        /// <summary>
        /// Kept out of the shared pool; the four damage stats among them can still reach weapons
        /// through their own list.
        /// </summary>
        private static readonly StatsMain[] ExcludedStats;
        private static readonly List<StatsMain> _statPool;

        static ItemGeneratorDeprecated()
        {
            ExcludedStats = new[]
            {
                StatsMain.DamageIncreasePercent, StatsMain.CosmosDmgInc, StatsMain.BloodDmgInc,
                StatsMain.RadianceDmgInc, StatsMain.Awesomeness, StatsMain.MaxStamina,
                StatsMain.StaminaRegenFreq, StatsMain.MinDamage, StatsMain.MaxDamage,
                StatsMain.MaxHp, StatsMain.Luck, StatsMain.Intelligence
            };

            _statPool = ((StatsMain[]) System.Enum.GetValues(typeof(StatsMain)))
                .Except(ExcludedStats)
                .ToList();
        }

        private static Item Randomize(Item item)
        {
            // Rarity is rolled before stats because the adjustment factor and the number of extra
            // stats depend on it.
            if (!item.FixedRarity)
                ApplyRandomRarityByPlayerMagicFind(item);

            if (!item.FixedStats)
            {
                RadomizeAdjustments(item);
                ApplyStatsByItemTypeAndRariry(item);
            }

            if (!item.FixedEffects)
                ApplyUniqueEffect(item);

            // Runs whatever the Fixed flags say; it does nothing for non-weapons or weapons that
            // already have a positive elemental stat.
            AddElementalDamage(item, StatsMain.BloodDmgInc, item.ItemLevel, item.ItemLevel * 4);

            return item;
        }

        private static void ApplyRandomRarityByPlayerMagicFind(Item item)
        {
            var player = Player.Get;
            var roll = Random.Range(0f, 1f);
            // Both thresholds scale by (1 + MagicFind): with MagicFind 0.5, a roll up to 0.075 is
            // Rare, up to 0.3 Magical, otherwise Common. Unique is never chosen here.
            if (roll <= RareChance + player.Stats[StatsMain.MagicFind].Effective * RareChance)
                item.ItemRarity = ItemRarity.Rare;
            else if (roll <= MagicChance + player.Stats[StatsMain.MagicFind].Effective * MagicChance)
                item.ItemRarity = ItemRarity.Magical;
            else
                item.ItemRarity = ItemRarity.Common;
        }

        private static void RadomizeAdjustments(Item item)
        {
            if (item.Stats == null)
                return;

            // Range factor by rarity: Unique 4, Rare 3, Common 2, and 7 for Magical or anything
            // else.
            var factor = 7f;
            switch (item.ItemRarity)
            {
                case ItemRarity.Unique:
                    factor = 4f;
                    break;
                case ItemRarity.Rare:
                    factor = 3f;
                    break;
                case ItemRarity.Common:
                    factor = 2f;
                    break;
            }

            if (item.Stats[StatsMain.MinDamage] > 0)
            {
                // Only damage already present is adjusted, and a result that truncates to 0 or
                // less is reset to 1.
                item.Stats[StatsMain.MinDamage] += Random.Range(-1, 1) * Random.Range(0, (int)(item.ItemLevel * factor / 2f));
                if ((int)item.Stats[StatsMain.MinDamage] <= 0) item.Stats[StatsMain.MinDamage] = 1;
            }

            if (item.Stats[StatsMain.MaxDamage] > 0)
            {
                item.Stats[StatsMain.MaxDamage] += Random.Range(-1, 1) * Random.Range(1, (int)(item.ItemLevel * factor));
                if ((int)item.Stats[StatsMain.MaxDamage] <= 0) item.Stats[StatsMain.MaxDamage] = 1;
                // Keeps max above min by setting it to min plus a random amount between factor/2
                // and factor.
                if (item.Stats[StatsMain.MaxDamage] <= item.Stats[StatsMain.MinDamage])
                    item.Stats[StatsMain.MaxDamage] = item.Stats[StatsMain.MinDamage] + Random.Range(factor / 2f, factor);
            }

            if (item.Stats[StatsMain.Armor] > 0)
                item.Stats[StatsMain.Armor] = GetArmorByLvlAndDLvl(item);
        }

        private static void ApplyStatsByItemTypeAndRariry(Item item)
        {
            // Unity's integer Range excludes its upper bound: Common gets 0–1 extra stats, Magical
            // 1–2, Rare 2–3, and Unique none since roll stays 0.
            var roll = 0;
            switch (item.ItemRarity)
            {
                case ItemRarity.Common:
                    roll = Random.Range(0, 2);
                    break;
                case ItemRarity.Magical:
                    roll = Random.Range(1, 3);
                    break;
                case ItemRarity.Rare:
                    roll = Random.Range(2, 4);
                    break;
            }

            for (var i = 0; i < roll; i++)
                AddRandomStat(item);
        }

        private static void ApplyUniqueEffect(Item item)
        {
            if (item.ItemRarity == ItemRarity.Common)
                return;
            // Only non-common items can get an effect, and then with a 20% chance, reusing
            // MagicChance as that probability.
            if (Random.Range(0f, 1f) > MagicChance)
                return;

            var pool = GetEffectPoolByItemType(item.ItemType).ToArray();

            if (!pool.Any())
                return;

            var chosen = pool[Random.Range(0, pool.Length)];
            item.Effects.Add(EffectDescription.FromId(chosen));
        }

        private static void AddRandomStat(Item item)
        {
            if (item.Stats == null)
                return;

            var pool = GetStatPoolByItemType(item.ItemType);

            // Uniform pick; a drawn stat with no case below leaves the item unchanged, so a draw
            // can add nothing.
            var index = Random.Range(0, pool.Length);
            var roll = pool[index];

            switch (roll)
            {
                case StatsMain.Strength:
                case StatsMain.Agility:
                case StatsMain.Intelligence:
                case StatsMain.Vitality:
                case StatsMain.Luck:
                    // Integer range, so level 3 gives 3 × 1..5, i.e. 3 to 15.
                    item.Stats[roll] = item.ItemLevel * Random.Range(1, 6);
                    break;
                case StatsMain.AttackSpeed:
                    // Negative values, between -0.05 and -0.075.
                    item.Stats[roll] = -1f * Random.Range(RareChance, 0.075f);
                    break;
                case StatsMain.MagicFind:
                    item.Stats[roll] = Random.Range(0.03f, 0.1f);
                    break;
                case StatsMain.GoldFind:
                    item.Stats[roll] = Random.Range(0.03f, 0.1f);
                    break;
                case StatsMain.ResistBlood:
                    item.Stats[roll] = Random.Range(0.03f, 0.12f);
                    break;
                case StatsMain.ResistRadiance:
                    item.Stats[roll] = Random.Range(0.03f, 0.12f);
                    break;
                case StatsMain.DamageIncreasePercent:
                    // Adds val as a percentage and also raises both damage bounds by that
                    // fraction: with val 0.3 a MinDamage of 10 becomes 13.
                    var val = item.Stats[roll] = item.ItemLevel * Random.Range(UniqueChance, MagicChance);
                    item.Stats[StatsMain.MinDamage] += val * item.Stats[StatsMain.MinDamage];
                    item.Stats[StatsMain.MaxDamage] += val * item.Stats[StatsMain.MaxDamage];
                    break;
                case StatsMain.CosmosDmgInc:
                case StatsMain.BloodDmgInc:
                case StatsMain.RadianceDmgInc:
                    AddElementalDamage(item, roll, item.ItemLevel, item.ItemLevel * 4);
                    break;
                case StatsMain.LifeStealPerc:
                    AddOnHitStat(item, roll, UniqueChance, 0.075f);
                    break;
                case StatsMain.LifeOnHit:
                    AddOnHitStat(item, roll, item.ItemLevel, item.ItemLevel * 3);
                    break;
                case StatsMain.ManaOnHit:
                    AddOnHitStat(item, roll, 1f, 3f);
                    break;
                case StatsMain.HPRegen:
                    item.Stats[roll] = item.ItemLevel * Random.Range(1f, 3f);
                    break;
                case StatsMain.HPInc:
                    // Integer range, so level × 5 to 14.
                    item.Stats[roll] = item.ItemLevel * Random.Range(5, 15);
                    break;
                case StatsMain.CastTime:
                    // Negative values, between -0.05 and -0.1.
                    item.Stats[roll] = -1f * Random.Range(RareChance, 0.1f);
                    break;
            }
        }

        /// <summary>
        /// For weapons a separate list holding the four damage stats is used. Other item types
        /// see the shared list. A copy is returned.
        /// </summary>
        private static StatsMain[] GetStatPoolByItemType(ItemType itemType)
        {
            if (itemType == ItemType.Weapon)
            {
                var weaponPool = new List<StatsMain>();
                weaponPool.Add(StatsMain.DamageIncreasePercent);
                weaponPool.Add(StatsMain.CosmosDmgInc);
                weaponPool.Add(StatsMain.BloodDmgInc);
                weaponPool.Add(StatsMain.RadianceDmgInc);
                weaponPool.Remove(StatsMain.Armor);
                return weaponPool.ToArray();
            }

            return _statPool.ToArray();
        }

        private static IEnumerable<EffectTypeId> GetEffectPoolByItemType(ItemType itemType)
        {
            switch (itemType)
            {
                case ItemType.Any:
                case ItemType.Weapon:
                case ItemType.Belt:
                case ItemType.Helmet:
                case ItemType.Ring:
                case ItemType.Boots:
                case ItemType.Offhand:
                case ItemType.Body:
                case ItemType.Gloves:
                case ItemType.Amulet:
                case ItemType.Cape:
                case ItemType.Gem:
                case ItemType.Reagent:
                case ItemType.QuestItem:
                case ItemType.Potion:
                case ItemType.TargetingItem:
                    break;
            }

            return Enumerable.Empty<EffectTypeId>();
        }

        private static void AddOnHitStat(Item item, StatsMain stat, float min, float max)
        {
            if (item.ItemType != ItemType.Weapon)
                return;

            // Counts as taken only when one of the three has a positive value; a zero entry does
            // not block.
            var onHitStats = new[] {StatsMain.LifeOnHit, StatsMain.LifeStealPerc, StatsMain.ManaOnHit};
            if (item.Stats.Any(x => onHitStats.Contains(x.Key) && x.Value > 0))
                return; // don't add more than 1 stat

            item.Stats[stat] = Random.Range(min, max);
            // Every on-hit stat added also sets a proc chance between 0 and 0.1, overwriting any
            // earlier value.
            item.Stats[StatsMain.OnHitProcChance] = Random.Range(0f, 0.1f);
        }

        private static void AddElementalDamage(Item item, StatsMain stat, float min, float max)
        {
            if (item.ItemType != ItemType.Weapon)
                return;

            var elementalStats = new[] {StatsMain.CosmosDmgInc, StatsMain.BloodDmgInc, StatsMain.RadianceDmgInc};
            if (item.Stats.Any(x => elementalStats.Contains(x.Key) && x.Value > 0))
                return; // don't add more than 1 stat

            item.Stats[stat] = Random.Range(min, max);
            // The proc chance is drawn between 0.07 and 0.2 and overwrites any earlier value.
            item.Stats[StatsMain.ElementalProcChance] = Random.Range(0.07f, MagicChance);
        }

        private static float GetArmorByLvlAndDLvl(Item item)
        {
            var armor = 1f;
            switch (item.ItemType)
            {
                case ItemType.Body:
                    // Body armor is item level plus a third of the ascension level plus
                    // Random.Range(0, ItemLevel + 1); belt, helmet, boots and gloves use a
                    // quarter, and other types get no random part.
                    armor = item.ItemLevel + item.Ascension.Level / 3 + Random.Range(0, item.ItemLevel + 1);
                    break;
                case ItemType.Belt:
                case ItemType.Helmet:
                case ItemType.Boots:
                case ItemType.Gloves:
                    armor = item.ItemLevel + item.Ascension.Level / 4 + Random.Range(0, item.ItemLevel + 1);
                    break;
                default:
                    armor = item.ItemLevel + item.Ascension.Level / 3;
                    break;
            }

            return armor;
        }
    }
}
