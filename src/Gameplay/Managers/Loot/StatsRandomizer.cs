/*
 * Adds a rarity-dependent number of random stats straight into an item's Stats dictionary. A count
 * is drawn from the rarity, and that many stats are picked from a pool chosen by item kind, weapon
 * or everything else. Each picked stat is written by the delegate keyed to it in
 * _statMainRandomizers. The delegates are built once from small factory methods: some scale with
 * item level, some draw a plain range, and the elemental and on-hit ones also set a proc chance.
 * Items with FixedStats or a null Stats dictionary are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Common.Extensions;
using Gameplay.Managers.Loot.LootGenerator;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot
{
  public class StatsRandomizer : IStatsRandomizer
  {
    /// <summary>
    /// Each delegate receives the stat it is keyed under, so one factory result can serve several
    /// stats.
    /// </summary>
    private delegate void StatRandom(Item item, StatsMain stat);

    /// <summary>
    /// This list is pruned in the constructor to keys that have a randomizer.
    /// </summary>
    private readonly List<StatsMain> _weaponStatPool = new()
    {
      StatsMain.DamageIncreasePercent,
      StatsMain.CosmosDmgInc, StatsMain.BloodDmgInc, StatsMain.RadianceDmgInc,
    };

    /// <summary>
    /// Each delegate here overwrites the stat's value. Only DamageIncreasePercent also changes
    /// other stats.
    /// </summary>
    private readonly Dictionary<StatsMain, StatRandom> _statMainRandomizers = new()
    {
      [StatsMain.Strength] = ItemLvlRange(1f, 6f),
      [StatsMain.Agility] = ItemLvlRange(1f, 6f),
      [StatsMain.Vitality] = ItemLvlRange(1f, 6f),
      [StatsMain.DamageIncreasePercent] = DamageIncreasePercent(),
      [StatsMain.MagicFind] = Range(0.03f, 0.1f),
      [StatsMain.GoldFind] = Range(0.03f, 0.1f),
      [StatsMain.CosmosDmgInc] = ElementalDamage(),
      [StatsMain.BloodDmgInc] = ElementalDamage(),
      [StatsMain.RadianceDmgInc] = ElementalDamage(),
      [StatsMain.LifeStealPerc] = OnHitRange(0.01f, 0.075f),
      [StatsMain.LifeOnHit] = OnHitILvlRange(1f, 3f),
      [StatsMain.HPRegen] = ItemLvlRange(1f, 3f),
      [StatsMain.HPInc] = ItemLvlRange(5f, 15f),
    };

    /// <summary>
    /// After construction the armor pool holds Strength, Agility, Vitality, MagicFind, GoldFind,
    /// HPRegen and HPInc.
    /// </summary>
    private readonly List<StatsMain> _armorStatPool;


    public StatsRandomizer()
    {
      // Armour gets every stat that has a randomizer except the weapon-only and on-hit ones, so adding a key
      // to the dictionary puts it in the armour pool automatically.
      _armorStatPool = _statMainRandomizers.Keys.Except(_weaponStatPool)
        .Except(new[] { StatsMain.LifeStealPerc, StatsMain.LifeOnHit }).ToList();
      // Pruning keeps every picked weapon stat backed by a delegate.
      _weaponStatPool.RemoveWhere(s => !_statMainRandomizers.ContainsKey(s));
    }


    public void Randomize(Item item)
    {
      // Items whose stats are fixed, or that have no Stats dictionary, are skipped.
      if (!item.FixedStats && item.Stats != null)
        ApplyStatsByItemTypeAndRarity(item);
    }

    private void ApplyStatsByItemTypeAndRarity(Item item)
    {
      int additionalStatsCount = StatsToAddCount(item);
      // PickRandoms draws the count from the pool chosen by item kind. The TryGetValue below
      // guards any stat that lacks a delegate.
      List<StatsMain>? stats = GetStatPoolByItemType(item.ItemType).PickRandoms(additionalStatsCount);
      foreach (StatsMain stat in stats)
      {
        if (_statMainRandomizers.TryGetValue(stat, out StatRandom randomStat))
          randomStat(item, stat);
      }
    }

    /// <summary>
    /// Unity's integer Random.Range excludes its upper bound. Common therefore gets 0 or 1 stat,
    /// Magical 1 or 2, and Rare 2 or 3. Any other rarity gets none here.
    /// </summary>
    private static int StatsToAddCount(Item item)
    {
      switch (item.ItemRarity)
      {
        case ItemRarity.Common:
          return Random.Range(0, 2);
        case ItemRarity.Magical:
          return Random.Range(1, 3);
        case ItemRarity.Rare:
          return Random.Range(2, 4);
        default:
          return 0;
      }
    }

    private List<StatsMain> GetStatPoolByItemType(ItemType itemType) => 
      itemType == ItemType.Weapon 
        ? _weaponStatPool
        : _armorStatPool;

    /// <summary>
    /// An item keeps a single elemental type. If any of the three elemental stats is already above
    /// zero, nothing is added.
    /// </summary>
    private static void AddElementalDamage(Item item, StatsMain stat, float min, float max)
    {
      if (item.ItemType != ItemType.Weapon)
        return;
      
      var elementalStats =
        new[] {
          StatsMain.CosmosDmgInc, StatsMain.BloodDmgInc, StatsMain.RadianceDmgInc };
      
      if (item.Stats.Any(x => elementalStats.Contains(x.Key) && x.Value > 0))
        return;
      
      // Unity's float Random.Range includes both ends. The proc chance is overwritten on each
      // successful call.
      item.Stats[stat] = Random.Range(min, max);
      item.Stats[StatsMain.ElementalProcChance] = Random.Range(0.07f, 0.2f);
    }

    /// <summary>
    /// The on-hit stats are mutually exclusive in the same way: once one of them is positive, no
    /// other is added. The proc chance is rolled between 0 and 0.1.
    /// </summary>
    private static void AddOnHitStat(Item item, StatsMain stat, float min, float max)
    {
      if (item.ItemType != ItemType.Weapon)
        return;

      var onHitStats = new[] { StatsMain.LifeOnHit, StatsMain.LifeStealPerc, StatsMain.ManaOnHit };
      if (item.Stats.Any(x => onHitStats.Contains(x.Key) && x.Value > 0))
        return;

      item.Stats[stat] = Random.Range(min, max);
      item.Stats[StatsMain.OnHitProcChance] = Random.Range(0.0f, 0.1f);
    }

    /// <summary>
    /// Item level multiplies the roll. At level 10 with (1, 6), the stat lands between 10 and 60.
    /// </summary>
    private static StatRandom ItemLvlRange(float min, float max) =>
      (item, stat) => item.Stats[stat] = item.ItemLevel * Random.Range(min, max);

    private static StatRandom Range(float min, float max) =>
      (item, stat) => item.Stats[stat] = Random.Range(min, max);

    /// <summary>
    /// This gives the same draw as Range, negated.
    /// </summary>
    private static StatRandom MinusRange(float min, float max) =>
      (item, stat) => item.Stats[stat] = -1 * Random.Range(min, max);

    /// <summary>
    /// The rolled fraction is stored and also applied to both damage bounds. At level 3 with a roll
    /// of 0.1, percentVal is 0.3, so a MinDamage of 10 becomes 13.
    /// </summary>
    private static StatRandom DamageIncreasePercent() => (item, stat) =>
    {
      float percentVal = item.Stats[stat] = item.ItemLevel * Random.Range(0.01f, 0.2f);
      item.Stats[StatsMain.MinDamage] += percentVal * item.Stats[StatsMain.MinDamage];
      item.Stats[StatsMain.MaxDamage] += percentVal * item.Stats[StatsMain.MaxDamage];
    };

    /// <summary>
    /// At item level 5 the elemental stat rolls between 5 and 20.
    /// </summary>
    private static StatRandom ElementalDamage() =>
      (item, stat) => AddElementalDamage(item, stat, item.ItemLevel, item.ItemLevel * 4);

    private static StatRandom OnHitRange(float min, float max) =>
      (item, stat) => AddOnHitStat(item, stat, min, max);

    /// <summary>
    /// Both bounds are multiplied by item level before the roll. At level 4 with (1, 3), the range
    /// is 4 to 12.
    /// </summary>
    private static StatRandom OnHitILvlRange(float min, float max) =>
      (item, stat) => AddOnHitStat(item, stat, min * item.ItemLevel, max * item.ItemLevel);
  }
}
