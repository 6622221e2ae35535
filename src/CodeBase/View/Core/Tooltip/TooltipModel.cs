/*
 * Holds the finished content of one item tooltip, filled in mostly by the TooltipExtensions
 * methods. Most string fields hold text that is already localized and coloured. Numeric fields
 * such as LevelRequiredInt and the durability floats keep the raw values next to that text. A
 * field is left unset when its method skipped it, e.g. ArmorSetType stays null unless its flag was
 * true.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data.Gear;
using Assets.CodeBase.Gameplay.Mechanics.Skills;
using CodeBase.Gameplay.Mechanics.Items;
using Mechanics;

namespace CodeBase.View.Core.Tooltip
{
  public class TooltipModel
  {
    public string Name;
    public ItemRarity Rarity;
    public float Ascension;
    public float CurrentDurability;
    public float MaxDurability;
    public bool CantLooseDurability;
    public bool GoldItem;
    public string AscensionLevel;
    public bool AscensionBroken;
    public string ShortDescription;
    public string Damage;
    public string AttackDelay;
    public string Armor;
    public string StaminaCost;
    public string LevelRequired;
    public int LevelRequiredInt;
    public string SellPrice;
    public string GoldCost;
    public string Stats;
    public string MandatoryStats;
    public string MandatoryEffects;
    public string Effects;
    public string UniqueStats;
    public GearSlotTypeId? GearSlotTypeId;
    public ArmorSetType? ArmorSetType;
    public List<string> DamageScaling;
    public bool Equipped;
    public ActiveSpell Spell;
    public VibranceSpell VibranceSpell;
    public ItemType ItemType;
    public bool IsComparable;
  }
}
