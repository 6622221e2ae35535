/*
 * Holds the hero's persistent stats and resources. The constructor creates a StatValue for every
 * StatsMain value, then fills default bases and takes the stamina regeneration values from the
 * given HeroStaminaConfig. Init is called afterwards to overwrite the primary stat bases from a
 * PrimaryStatsConfig.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Mechanics.Items;
using CodeBase.StaticData.Data;
using Mechanics;
using StaticData.Data;

namespace Data.Stats
{
  public class StatsData
  {
    public int LevelPoints;
    public int DefaultLevel;
    public int DeathCount;
    public float CurrentXp;
    public float NextLevelXp;
    public string Name = "The Hero";
    public float CurrentHp;
    public float Stamina;
    public float Rage;
    public GabbyDictionary<StatsMain, StatValue> Stats;

    public StatsData(HeroStaminaConfig heroStaminaConfig)
    {
      // Because there is an entry for each enum value, indexing by any StatsMain finds a
      // StatValue; members not set below keep Base 0.
      Stats = Enum.GetValues(typeof(StatsMain))
        .Cast<StatsMain>()
        .ToGabbyDictionary(x => x, _ => new StatValue());

      LevelPoints = 0;
      DefaultLevel = 1;

      Stats[StatsMain.Vitality].Base = 1;
      Stats[StatsMain.Strength].Base = 1;
      Stats[StatsMain.Agility].Base = 1;
      Stats[StatsMain.Intelligence].Base = 1;

      Stats[StatsMain.MinDamage].Base = 1;
      Stats[StatsMain.MaxDamage].Base = 2;

      // Only these resistances are flagged to allow negative values; every other stat keeps the
      // default of false.
      Stats[StatsMain.ResistBlood].AllowsNegatives = true;
      Stats[StatsMain.ResistRadiance].AllowsNegatives = true;
      Stats[StatsMain.ResistFire].AllowsNegatives = true;
      Stats[StatsMain.ResistIce].AllowsNegatives = true;
      Stats[StatsMain.ResistPoison].AllowsNegatives = true;

      Stats[StatsMain.RingUpgradeChance].Base = 0.01f;
      Stats[StatsMain.OnHitProcChance].Base = 1;
      Stats[StatsMain.ElementalProcChance].Base = 1.2f;
      Stats[StatsMain.CastTime].Base = 1;
      Stats[StatsMain.MaxHp].Base = 200;
      Stats[StatsMain.MaxStamina].Base = 200;
      Stats[StatsMain.HPRegen].Base = 0.25f;
      Stats[StatsMain.AttackSpeed].Base = 0.313f;
      Stats[StatsMain.Armor].Base = 0;
      Stats[StatsMain.Swiftness].Base = 1;
      Stats[StatsMain.SpellPower].Base = 1;
      Stats[StatsMain.ElementalDotFlatCap].Base = 15;
      Stats[StatsMain.SpellCdDecrease].Base = 0;
      Stats[StatsMain.RiposteDmgInc].Base = 1;
      Stats[StatsMain.StaminaRegenFreq].Base = heroStaminaConfig.StaminaRestoreFreq;
      Stats[StatsMain.StaminaTickValue].Base = heroStaminaConfig.RestoreTickValue;
      Stats[StatsMain.StaminaRegenDelay].Base = heroStaminaConfig.RestoreDelaySeconds;
    }

    public void Init(PrimaryStatsConfig primaryStatsConfig)
    {
      // Replaces the constructor defaults for each listed primary stat; if two profiles name the
      // same stat, the later one wins.
      foreach (PrimaryStatProfile primaryStatProfile in primaryStatsConfig.primaryStatProfiles)
        Stats[primaryStatProfile.PrimaryStat].Base = primaryStatProfile.StartStatBaseValue;
    }
  }
}
