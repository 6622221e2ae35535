/*
 * Attaches damage scaling entries to weapons from a config keyed by armor set type and then by
 * rarity. Non-weapons, and weapons with no matching config entry, are left unchanged. A main
 * scaling on the set's primary stat is always added when an entry is found. A second scaling on
 * another primary stat is added only when the entry has a nonzero extra bonus. New entries are
 * appended to any DamageScaling list the item already has.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.StaticData.Providers;
using CodeBase.Gameplay.Mechanics.Items;
using Data.Stats;
using Mechanics;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Gameplay.Managers.Loot
{
  public class WeaponDmgScaleGenerator : IStatsRandomizer
  {
    private readonly WeaponScalingDmgStatConfig _weaponScalingDmgStatConfig;
    
    /// <summary>
    /// These are the candidates for the extra scaling stat. The main stat is excluded when one is
    /// picked.
    /// </summary>
    private List<StatsMain> _primaryStats;

    public WeaponDmgScaleGenerator(WeaponScalingDmgStatConfig weaponScalingDmgStatConfig)
    {
      _weaponScalingDmgStatConfig = weaponScalingDmgStatConfig;
      _primaryStats = new List<StatsMain>()
      {
        StatsMain.Vitality, StatsMain.Strength, StatsMain.Agility, StatsMain.Intelligence
      };
    }
    

    public void Randomize(Item item)
    {
      if(item.IsWeapon() == false)
        return;

      DmgScaleBonus? dmgScaleBonus = GetDmgScaleBonus(item);
      
      if(dmgScaleBonus == null)
        return;
      
      StatsMain primaryStatMain = PrimaryStatMain(item.ArmorSetType);

      // The list is created only when missing, so earlier scaling entries are kept.
      item.DamageScaling ??= new List<IStatsScaling>();
      
      // The main scaling carries two per-level increments for ascension. The extra scaling below
      // carries one.
      item.DamageScaling.Add(new StatsScalingWithAscension(
        primaryStatMain,
        dmgScaleBonus.MainStatBonus,
        dmgScaleBonus.MainBonusIncLevel1,
        dmgScaleBonus.MainBonusIncLevel2));

      // The cast to int truncates toward zero, so an extra bonus whose magnitude is below 1 adds
      // no second scaling.
      if ((int)dmgScaleBonus.ExtraStatBonus != 0)
      {
        StatsMain primaryStatExtra = PrimaryStatExtra(primaryStatMain, item);
        
        item.DamageScaling.Add(new StatsScalingWithAscension(
          primaryStatExtra,
          dmgScaleBonus.ExtraStatBonus,
          dmgScaleBonus.ExtraBonusIncLevel));
      }
    }

    private StatsMain PrimaryStatExtra(StatsMain primaryStatMain, Item item)
    {
      // A preset ExtraBonusStat on the item wins over the random pick.
      if (item.ExtraBonusStat != 0)
        return item.ExtraBonusStat;

      return _primaryStats.PickRandomExcept(primaryStatMain);
    }

    private StatsMain PrimaryStatMain(ArmorSetType armorSetType)
    {
      // Light uses Agility, Heavy uses Strength and Magical uses Intelligence. Any other set type
      // gets Agility or Strength at even odds.
      switch (armorSetType)
      {
        case ArmorSetType.Light:
          return StatsMain.Agility;
        
        case ArmorSetType.Heavy:
          return StatsMain.Strength;
        
        case ArmorSetType.Magical:
          return StatsMain.Intelligence;
        
        default:
          return Random.value > 0.5f
            ? StatsMain.Agility
            : StatsMain.Strength;
      }
    }

    /// <summary>
    /// The armor set lookup comes first, then the first entry whose Rarity matches the item's. A
    /// set type missing from the config returns null.
    /// </summary>
    private DmgScaleBonus? GetDmgScaleBonus(Item item)
    {
      if (_weaponScalingDmgStatConfig.DataByArmorSet.TryGetValue(item.ArmorSetType, out DmgScaleBonus[] byArmorSetTypes))
        return byArmorSetTypes.FirstOrDefault(bonusByRarity => bonusByRarity.Rarity == item.ItemRarity);
      
      return null;
    }
  }
}
