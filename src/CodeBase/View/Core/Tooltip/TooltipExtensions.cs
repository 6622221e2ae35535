/*
 * Fills a TooltipModel with display-ready text through chainable extension methods. Each method
 * returns the same model, so callers can build a tooltip in one expression. Labels are localized
 * by prefixing a term with a shared key path, and numbers are wrapped in colour tags. The stat and
 * effect methods run every entry through a shared formatting step. FormatStatValue picks the
 * number format, Sign picks the prefix and FormatEffectValue renders effects. Several methods take
 * a `when` flag or skip empty and non-positive input, so a caller can chain every call
 * unconditionally.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Mechanics.Items;
using Gameplay.EffectProcessing;
using Mechanics;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace CodeBase.View.Core.Tooltip   {
  public static class TooltipExtensions   {
     /// <summary>
     /// Maps each scaling grade to the colour of its grade letter in AddStatsScaling. A grade that
     /// is missing from this map would make that lookup throw.
     /// </summary>
     static Dictionary<Bonus, string> bonusColors = new Dictionary<Bonus, string>
    {
      {Bonus.S, "18FF00"},
      {Bonus.A, "139E2A"},
      {Bonus.B, "2E8354"},
      {Bonus.C, "357C5F"},
      {Bonus.D, "466B7A"},
      {Bonus.E, "51608B"},
    };
    /// <summary>
    /// Effect types that are never listed by AddMandatoryEffects or AddEffects.
    /// </summary>
    private static readonly List<EffectTypeId> _hiddenEffects = new()
    {
        EffectTypeId.RadialBlastWaveOnHit,
    };
    private const string LocalizePath = "stats/Tooltip";

    /// <summary>
    /// Builds the key "stats/Tooltip/" plus the enum member's name and resolves it through
    /// LocalizeOrWarnAndUseTerm. TextLocalize does the same for a plain string term.
    /// </summary>
    public static string EnumLocalize(this Enum term)
    {
      return $"{LocalizePath}/{term}".LocalizeOrWarnAndUseTerm();
    }

    public static string TextLocalize(this string term)
    {
      return $"{LocalizePath}/{term}".LocalizeOrWarnAndUseTerm();
    }

    /// <summary>
    /// The localized "Damage" text is used as a format string whose {0} and {1} slots receive the
    /// coloured min and max values.
    /// </summary>
    public static TooltipModel AddDamage(this TooltipModel tooltip, float minDmg, float maxDmg)
    {
        tooltip.Damage = string.Format(TextLocalize("Damage"), $"{minDmg}".ColorizeBy("#FFD050"), $"{maxDmg}".ColorizeBy("#FFD050"));
        return tooltip;
    }
    
    public static TooltipModel AddAttackDelay(this TooltipModel tooltip, float atckDelay)
        {
            tooltip.AttackDelay = string.Format(TextLocalize("AttackDelay"), $"{atckDelay}".ColorizeBy("#9BB6E6"));
            return tooltip;
        }

    /// <summary>
    /// Negative costs and costs within float tolerance of zero leave StaminaCost untouched, so no
    /// stamina line is produced for free actions.
    /// </summary>
    public static TooltipModel AddStaminaCost(this TooltipModel tooltip, float stmnCost)
    {
      if (stmnCost < 0 || Mathf.Approximately(stmnCost, 0))
        return tooltip;
      
      tooltip.StaminaCost = string.Format(TextLocalize("StaminaCost"), $"{stmnCost}".ColorizeBy("#9BB6E6"));
      return tooltip;
    }

    public static TooltipModel AddLevelRequirement(this TooltipModel tooltip, int lvl)
    {
      tooltip.LevelRequired = string.Format(TextLocalize("RequiredLevel"), lvl);
      tooltip.LevelRequiredInt = lvl;
      return tooltip;
    }

    /// <summary>
    /// A price of zero or less leaves SellPrice as it was. The price is stored as a bare number
    /// with no localized label.
    /// </summary>
    public static TooltipModel AddSellPrice(this TooltipModel tooltip, int price)
    {
      if (price <= 0)
        return tooltip;
      
      tooltip.SellPrice = $"{price}";
      return tooltip;
    }

    public static TooltipModel AddGoldCost(this TooltipModel tooltip, int cost)
    {
      if (cost <= 0)
        return tooltip;

      tooltip.GoldCost = string.Format(TextLocalize("GoldCost"), cost);
      return tooltip;
    }

    public static TooltipModel AddArmor(this TooltipModel tooltip, float armor)
    {
      if (armor < 0 || Mathf.Approximately(armor, 0))
        return tooltip;
      
      tooltip.Armor = string.Format(TextLocalize("Armor"), $"{armor}".ColorizeBy("#FFD050"));
      return tooltip;
    }

    /// <summary>
    /// Stores the raw durability numbers and the flag on the model instead of a formatted string.
    /// </summary>
    public static TooltipModel AddDurability(this TooltipModel tooltip, float current, float max, bool cantLoose)
    {
      tooltip.CurrentDurability = current;
      tooltip.MaxDurability = max;
      string.Format(TextLocalize("Durability"), $"{current}".ColorizeBy("#1EFFE8"), $"{max}".ColorizeBy("#1EFFE8"));
      tooltip.CantLooseDurability = cantLoose;
      return tooltip;
    }

    public static TooltipModel AddAscensionLevel(this TooltipModel tooltip, int lvl)
    {
      if (lvl <= 0)
        return tooltip;

      tooltip.Ascension = lvl;
      tooltip.AscensionLevel = string.Format(TextLocalize("Ascension"), $"{lvl}".ColorizeBy("#1EFFE8"));
      return tooltip;
    }

    /// <summary>
    /// The `when` flag lets a caller chain this call for every item. When it is false the model is
    /// returned unchanged.
    /// </summary>
    public static TooltipModel AddArmorSetType(this TooltipModel tooltip, ArmorSetType armorSetType,  bool when)
    {
      if (!when)
        return tooltip;
      
      tooltip.ArmorSetType = armorSetType;
      return tooltip;
    }

    /// <summary>
    /// Produces one entry per scaling, in input order. Nothing is set when the flag is false or the
    /// list is null or empty.
    /// </summary>
    public static TooltipModel AddStatsScaling(this TooltipModel tooltip, List<IStatsScaling> statsScalings, bool when)
    {
      if (!when)
        return tooltip;
      
      if (statsScalings.IsNullOrEmpty())
        return tooltip;

      tooltip.DamageScaling = new List<string>(statsScalings.Select(x =>
      {
        // Only percent scalings are rendered. Any other IStatsScaling still occupies a slot as an
        // empty string. The localization key includes the stat, e.g. "Scaling/" plus the stat
        // name, and the grade letter is coloured from bonusColors.
        if (x is StatsScalingPercent scalingPercent)
          return string.Format(TextLocalize($"Scaling/{scalingPercent.Stat}"), $"{scalingPercent.ValueBonus}".ColorizeBy("#" + bonusColors[scalingPercent.ValueBonus]));
        return "";
      }));
      return tooltip;
    }

    public static TooltipModel AddActiveSkill(this TooltipModel tooltip,ActiveSpell spell,bool when)
    {
      if (!when)
        return tooltip;
      
      tooltip.Spell = spell;
      return tooltip;
    }
    
    public static TooltipModel AddOverheatSkill(this TooltipModel tooltip, VibranceSpell skill,bool when)
    {
      if (!when)
        return tooltip;
      
      tooltip.VibranceSpell = skill;
      return tooltip;
    }

    /// <summary>
    /// Lists every stat except damage, attack speed, armor, awesomeness, absorb and the mandatory
    /// stats. Each is written on its own line as a coloured signed value followed by the localized
    /// stat name. The order follows the dictionary's enumeration.
    /// </summary>
    public static TooltipModel AddStats(this TooltipModel tooltip, Dictionary<StatsMain, float> stats,StatsMain[] mandatoryStats)
    {
      if (stats == null)
        return tooltip;

      var exclude = new List<StatsMain>
      {
        StatsMain.MinDamage,
        StatsMain.MaxDamage,
        StatsMain.AttackSpeed,
        StatsMain.Armor,
        StatsMain.Awesomeness,
        StatsMain.Absorb,
      };

      // Mandatory stats are excluded here because AddMandatoryStats writes them to a separate
      // field. This way no stat appears in both.
      if (mandatoryStats != null && mandatoryStats.Any())
        exclude.AddRange(mandatoryStats);

      var builder = new StringBuilder();

      foreach (var stat in stats)
      {
        if (exclude.Contains(stat.Key)) continue;
        // Values that are effectively zero are dropped, so a stat with no contribution adds no
        // line.
        if (Math.Abs(stat.Value) <= float.Epsilon) continue;

        // The prefix and the number come from separate steps. For example, LifeStealPerc 0.15
        // gives "+" plus "15%", which reads "+15%".
        var value = Sign(stat) + FormatStatValue(stat.Key, stat.Value);
        builder.AppendLine($"{value.ColorizeBy("#1EFFE8")} {stat.Key.EnumLocalize()}");
      }

      tooltip.Stats = builder.ToString();
      return tooltip;
    }
    
    /// <summary>
    /// The counterpart of AddStats: it keeps only the keys listed in mandatoryStats and writes them
    /// to MandatoryStats in the same line format. Nothing is set when either argument is null or
    /// the list is empty.
    /// </summary>
    public static TooltipModel AddMandatoryStats(this TooltipModel tooltip, Dictionary<StatsMain, float> stats,StatsMain[] mandatoryStats)
    {
      if (stats == null)
        return tooltip;

      if (mandatoryStats == null || !mandatoryStats.Any())
        return tooltip;

      var builder = new StringBuilder();

      foreach (var stat in stats)
      {
        if(mandatoryStats.Contains(stat.Key) == false)
          continue;
        
        if (Math.Abs(stat.Value) <= float.Epsilon) continue;

        var value = Sign(stat) + FormatStatValue(stat.Key, stat.Value);
        builder.AppendLine($"{value.ColorizeBy("#1EFFE8")} {stat.Key.EnumLocalize()}");
      }

      tooltip.MandatoryStats = builder.ToString();
      return tooltip;
    }
    
    /// <summary>
    /// Collects fixed localized phrases for special item properties. If the item is null the model
    /// is returned unchanged. If none of the properties apply, UniqueStats is set to an empty
    /// string.
    /// </summary>
    public static TooltipModel AddUniqueStats(this TooltipModel tooltip, Item item)
    {
      if (item == null)
        return tooltip;

      var builder = new StringBuilder();

      // Durable ascension adds the durability phrase. Golden ascension also colours that phrase,
      // while other ascensions leave it uncoloured.
      if (item.Ascension != null && item.Ascension.Durable)
        builder.Append(item.Ascension.Golden
          ? TextLocalize("CantLoseDurability").ColorizeBy("#FEA505")
          : TextLocalize("CantLoseDurability"));

      if (item.OneHpLife)
        builder.Append(TextLocalize("LiveWith1HP"));

      if (item.PhoenixSoul)
        builder.Append(TextLocalize("FullHPAndStamina"));

      tooltip.UniqueStats = builder.ToString();
      return tooltip;
    }
    
    /// <summary>
    /// Writes each visible effect on its own line into MandatoryEffects. AddEffects does the same
    /// with a different colour and target field.
    /// </summary>
    public static TooltipModel AddMandatoryEffects(this TooltipModel tooltip, List<EffectDescription> effects)
    {
      if (effects == null)
        return tooltip;

      // TrueForAll is true for an empty list as well, so both an empty list and a list of only
      // hidden effects leave the field unset.
      if (effects.TrueForAll(x => _hiddenEffects.Contains(x.Effect.EffectTypeId)))
        return tooltip;

      var builder = new StringBuilder();

      foreach (var effect in effects)
      {
        if (_hiddenEffects.Contains(effect.Effect.EffectTypeId))
          continue;

        builder.AppendLine(FormatEffectValue(effect, "#1EFFE8"));
      }

      tooltip.MandatoryEffects = builder.ToString();
      return tooltip;
    }
    
    /// <summary>
    /// Same filtering as AddMandatoryEffects, but the lines go to Effects with their own value
    /// colour.
    /// </summary>
    public static TooltipModel AddEffects(this TooltipModel tooltip, List<EffectDescription> effects)
    {
      if (effects == null)
        return tooltip;

      if (effects.TrueForAll(x => _hiddenEffects.Contains(x.Effect.EffectTypeId)))
        return tooltip;

      var builder = new StringBuilder();

      foreach (var effect in effects)
      {
        if (_hiddenEffects.Contains(effect.Effect.EffectTypeId))
          continue;

        builder.AppendLine(FormatEffectValue(effect, "#60E994"));
      }

      tooltip.Effects = builder.ToString();
      return tooltip;
    }

    /// <summary>
    /// Renders one effect as a coloured value plus its localized name. Types without a case show
    /// only the name, with no value. When Color is empty the value is left uncoloured.
    /// </summary>
    static string FormatEffectValue(EffectDescription effect, string Color = "")
    {
      switch (effect.Effect.EffectTypeId)
      {
        case EffectTypeId.BloodBreakOnHit:
          // The break effects are negated and scaled to a whole percentage, so a stored Value of
          // -0.3 is shown as 30%.
          return $"{-effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.RadianceBreakOnHit:
          return $"{-effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.FireBreakOnHit:
          return $"{-effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.PoisonBreakOnHit:
          return $"{-effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.IceBreakOnHit:
          return $"{-effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        // Parry cooldown and riposte healing show Value times 100 as a percentage. Stamina on
        // parry and percentage heal on parry show Value as a whole number, without scaling.
        case EffectTypeId.AllSpellCooldownChangeOnParry:
          return $"{effect.Effect.Value * 100: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.StaminaOnParry:
          return $"{effect.Effect.Value: 0}".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.HealByRiposteDamage:
          return $"{effect.Effect.Value * 100f: 0}%".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        case EffectTypeId.PercentageHealOnParry:
          return $"{effect.Effect.Value: 0}".ColorizeBy(Color) + $" {effect.Effect.EffectTypeId.EnumLocalize()}";

        // Only the localized effect name is returned here.
        default:
          return effect.Effect.EffectTypeId.EnumLocalize();
      }
    }

  /// <summary>
  /// Wraps the text in rich-text colour tags. A null or empty colour returns the text unchanged,
  /// which is how the optional colour parameters opt out.
  /// </summary>
  private static string ColorizeBy(this string line, string color)
    {
      return !color.IsNullOrEmpty() ? "<color=" + color + ">" + line + "</color>" : line;
    }

    /// <summary>
    /// Returns "+" for a gain and an empty string otherwise. A negative number already carries its
    /// own minus sign from the formatting step.
    /// </summary>
    private static string Sign(KeyValuePair<StatsMain, float> stat)
    {
      // These two stats are shown negated by FormatStatValue, so the sign test is inverted. For
      // example, SpellCdDecrease -0.2 gets "+" and formats as "20%", giving "+20%", while 0.2
      // gives "" and "-20%".
      if (stat.Key is StatsMain.StaminaRestorationDelayDecrease or StatsMain.SpellCdDecrease)
        return Math.Sign(stat.Value) >= 0 ? "" : "+";
      return Math.Sign(stat.Value) <= 0 ? "" : "+";
    }
    
    private static string GetFriendlyStatName(StatsMain stat)
    {
      switch (stat)
      {
        case StatsMain.MaxStamina: return "Maximum Stamina";
        case StatsMain.MinDamage: return "Min Damage";
        case StatsMain.MaxDamage: return "Max Damage";
        case StatsMain.AttackSpeed: return "Attack Delay";
        case StatsMain.MagicFind: return "Magic seek";
        case StatsMain.GoldFind: return "Gold";
        case StatsMain.ResistBlood: return "Resist Blood";
        case StatsMain.ResistRadiance: return "Resist Radiance";
        case StatsMain.ResistFire: return "Resist Fire";
        case StatsMain.ResistIce: return "Resist Ice";
        case StatsMain.ResistPoison: return "Resist Poison";
        case StatsMain.DamageIncreasePercent: return "Increased damage";
        case StatsMain.CosmosDmgInc: return "Cosmos damage";
        case StatsMain.BloodDmgInc: return "Blood damage";
        case StatsMain.RadianceDmgInc: return "Radiance damage";
        case StatsMain.LifeStealPerc: return "Life steal";
        case StatsMain.LifeOnHit: return "Life on hit";
        case StatsMain.ManaOnHit: return "Stamina on hit";
        case StatsMain.OnHitProcChance: return "Proc chance";
        case StatsMain.ElementalProcChance: return "Elemental hit chance";
        case StatsMain.IgnoreArmorPerc: return "Ignored armor";
        case StatsMain.IgnoreArmor: return "Ignored armor";
        case StatsMain.HPRegen: return "Life regen";
        case StatsMain.HPAfterKill: return "Life after kill";
        case StatsMain.HPInc: return "Maximum Health";
        case StatsMain.CastTime: return "Cast time";
        case StatsMain.MaxHp: return "Life Increase";
        case StatsMain.CritModifier: return "Critical Modifier";
        case StatsMain.Armor: return "Armor";
        case StatsMain.Absorb: return "Reduced damage";
        case StatsMain.Mana: return "Mana";
        case StatsMain.MaxMana: return "Maximum Mana";
        case StatsMain.ManaRegenFreq: return "Mana Restoration";
        case StatsMain.StaminaRegenFreq: return "Stamina restoration";
        case StatsMain.MaxRage: return "Maximum Rage";
        case StatsMain.Strength: return "Strength";
        case StatsMain.Agility: return "Agility";
        case StatsMain.Intelligence: return "Intelligence";
        case StatsMain.Vitality: return "Vitality";
        case StatsMain.Luck: return "Luck";
        case StatsMain.Awesomeness: return "Awesomeness";
        case StatsMain.StunningBlow: return "Chance to stun";
        case StatsMain.ItemUpgradeChance: return "Gear upgrade chance";
        case StatsMain.RingUpgradeChance: return "Rings upgrade chance";
        case StatsMain.SpellPower: return "Spell power";
        case StatsMain.RiposteDmgInc: return "Riposte damage";
        case StatsMain.StaminaRestorationDelayDecrease: return "Stamina restore delay";
        case StatsMain.SpellCdDecrease: return "Spell Rings cooldown";
        case StatsMain.ElementalResist: return "Elemental resist";
        case StatsMain.ElementalDotFlatCap: return "Max elemental dot cap";
        default: return stat.ToString().NicifyVariableName();
      }
    }

    /// <summary>
    /// Picks the number format by stat. Flat stats are rounded to whole numbers, speeds and cast
    /// time get one decimal, regen rates get a "/s" suffix, and ratio stats are multiplied by 100
    /// and shown as whole percentages.
    /// </summary>
    private static string FormatStatValue(StatsMain stat, float value)
    {
      switch (stat)
      {
        case StatsMain.MinDamage:
        case StatsMain.MaxDamage:
        case StatsMain.MaxStamina:
        case StatsMain.LifeOnHit:
        case StatsMain.ManaOnHit:
        case StatsMain.CosmosDmgInc:
        case StatsMain.BloodDmgInc:
        case StatsMain.RadianceDmgInc:
        case StatsMain.IgnoreArmor:
        case StatsMain.HPAfterKill:
        case StatsMain.HPInc:
          return value.ToString("0");

        case StatsMain.AttackSpeed: return value.ToString("0.0");
        case StatsMain.HPRegen: return $"{value:0.00}/s";
        case StatsMain.StaminaRegenFreq: return $"{value:0.#}/s";

        case StatsMain.LifeStealPerc:
        case StatsMain.ResistBlood:
        case StatsMain.ResistRadiance:
        case StatsMain.DamageIncreasePercent:
        case StatsMain.IgnoreArmorPerc:
        case StatsMain.MagicFind:
        case StatsMain.GoldFind:
        case StatsMain.ExpUp:
        case StatsMain.StunningBlow:
        case StatsMain.ResistFire:
        case StatsMain.ResistIce:
        case StatsMain.ResistPoison:
          // Ratio stats are stored as fractions, e.g. ResistFire 0.25 is shown as "25%".
          return $"{value * 100:0}%";

        case StatsMain.OnHitProcChance: return $"{value * 100:0}%";
        case StatsMain.ElementalProcChance: return $"{value * 100:0}%";
        case StatsMain.CastTime: return value.ToString("0.0");
        case StatsMain.ItemUpgradeChance: return $"{value * 100:0}%";
        case StatsMain.RingUpgradeChance: return $"{value * 100:0}%";
        case StatsMain.SpellPower: return $"{value * 100:0}%";
        case StatsMain.RiposteDmgInc: return $"{value * 100:0}%";
        // The value is negated before it is shown, which matches the inverted rule in Sign.
        case StatsMain.StaminaRestorationDelayDecrease: return  $"{-value * 100:0}%";
        case StatsMain.SpellCdDecrease: return  $"{-value * 100:0}%";
        case StatsMain.ElementalResist: return $"{value * 100:0}%";

        // Any stat not listed shows at most one decimal, so 2 becomes "2" and 1.5 stays "1.5".
        default: return value.ToString("0.#");
      }
    }
  }
}
