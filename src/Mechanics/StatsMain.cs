/*
 * Identifies character stats by explicit numbers that do not run contiguously, so each member
 * keeps its value when others are added or removed, and a number stored for a stat still maps to
 * the same member after the list changes.
 */
namespace Mechanics
{
  public enum StatsMain
  {
    /// <summary>
    /// Numbering begins at 2; no member has value 1.
    /// </summary>
    MaxHp = 2,
    MinDamage = 3,
    MaxDamage = 4,
    AttackSpeed = 5,
    CritModifier = 6,
    Armor = 7,
    Absorb = 8,
    OnHitProcChance = 9,
    ElementalProcChance = 10,
    Mana = 11,
    MaxMana = 12,
    ManaRegenFreq = 13,
    /// <summary>
    /// No member takes the value 14.
    /// </summary>
    MaxStamina = 15,
    StaminaRegenFreq = 16,
    StaminaRegenDelay = 17,
    MaxRage = 18,
    LifeStealPerc = 19,
    LifeOnHit = 20,
    ManaOnHit = 21,
    ResistCosmos = 22,
    ResistBlood = 23,
    ResistMeta = 24,
    ResistRadiance = 25,
    DamageIncreasePercent = 26,
    CosmosDmgInc = 27,
    BloodDmgInc = 28,
    MetaDmgInc = 29,
    RadianceDmgInc = 30,
    Strength = 31,
    Agility = 32,
    Intelligence = 33,
    Vitality = 34,
    Luck = 35,
    Awesomeness = 36,
    IgnoreArmorPerc = 37,
    IgnoreArmor = 38,
    HPRegen = 39,
    HPAfterKill = 40,
    HPInc = 41,
    MagicFind = 42,
    GoldFind = 43,
    CastTime = 44,
    ItemAscensionChance_UNUSED = 45,
    /// <summary>
    /// No member takes the value 46.
    /// </summary>
    ExpUp = 47,
    StunningBlow = 48,
    Swiftness = 49,
    MissChance = 50,
    ResistFire = 51,
    ResistIce = 52,
    ResistPoison = 53,
    StaminaTickValue = 54,
    PoisonDmgInc = 55,
    FireDmgInc = 56,
    IceDmgInc = 57,
    /// <summary>
    /// Values from here on step up in tens from 100, skipping 120.
    /// </summary>
    ItemUpgradeChance = 100,
    RingUpgradeChance = 110,
    SpellPower = 130,
    RiposteDmgInc = 140,
    StaminaRestorationDelayDecrease = 150,
    ElementalDotFlatCap = 160,
    SpellCdDecrease = 170,
    ElementalResist = 180,
    Evasion = 190,
    CritChance = 200,
    SkillPower = 210
  }
}
