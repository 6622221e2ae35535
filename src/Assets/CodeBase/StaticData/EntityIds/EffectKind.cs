/*
 * Lists the kinds of combat and status effects by fixed integer codes, covering blocks, damage,
 * damage over time, buildups, observers and stat or resistance changes.
 */
namespace Assets.CodeBase.StaticData.EntityIds
{
  public enum EffectKind
  {
    /// <summary>
    /// Every member sets its number explicitly, so reordering or inserting members never shifts the
    /// integer of an existing kind; numbering starts at 1, so a default zero value matches no
    /// member.
    /// </summary>
    Block = 1,
    FixedStatChange = 2,
    BloodVibrance = 3,
    NextHitModifier = 4,
    StaminaRestore = 5,
    StaminaChange = 6,
    ApplyEffect = 7,
    Damage = 8,
    AoeLightning = 9,
    AoeAfterRiposte = 10,
    /// <summary>
    /// The numbers 11 and 13 have no member here, so casting either to this enum yields an unnamed
    /// value.
    /// </summary>
    BleedAmplify = 12,
    BloodDot = 14,
    RadianceDot = 15,
    RageOnBlocked = 16,
    RageOnRiposte = 17,
    RageDropOnParry = 18,
    Lightning = 19,
    Shock = 20,
    AoeDamage = 21,
    OnHitEffect = 22,
    EmptyAoe = 23,
    Cleanse = 24,
    RadianceDamage = 25,
    QuestEffect = 26,
    DamageChange = 27,
    GoldSpell = 28,
    StatusBuildup = 29,
    StatusBuildupGain = 30,
    PoisonDot = 31,
    PoisonAmplify = 32,
    RadianceAmplify = 33,
    BlockHeal = 34,
    FireDot = 35,
    BurnAmplify = 36,
    TwinBossCharge = 37,
    WindWall = 38,
    Stun = 39,
    ElementShield = 40,
    RadianceVibrance = 41,
    FireDamage = 42,
    IceDot = 43,
    IceDamage = 44,
    FrostAmplify = 44,
    IceVibrance = 45,
    PoisonVibrance = 46,
    Heal = 47,
    FireVibrance = 48,
    BloodDotObserver = 49,
    StaminaCostDebuff = 50,
    DamageBuff = 51,
    AttackObserver = 52,
    Freeze = 53,
    PoisonDamage = 54,
    RiposteObserver = 55,
    CooldownDecrease = 56,
    ParryObserver = 57,
    BloodBreak = 58,
    RadianceBreak = 59,
    FireBreak = 60,
    IceBreak = 61,
    PoisonBreak = 62,
    AutoParry = 63,
    GiveGold = 64,
    OnDeathExplosion = 65,
    LifeDrain = 66,
    ResistBreak = 67,
    BloodDamage = 68,
    ResistChange = 69,
    ReversalCharge = 70,
    FreezeBuildupDecrease = 71,
    FreezeBuildup = 72,
    OnAttackEffect = 73,
    CursorTrap = 74,
    SpecialBossEffect = 75,
    RadianceStatBuff = 76,
    LifeLeechStatus = 77,
    Barrier = 78,
    AnyDotVibrance = 79,
    ArmorBreak = 80,
    FireDotObserver = 81,
    IceDotObserver = 82,
    PoisonDotObserver = 83,
    /// <summary>
    /// 84 is the highest code in use, so a kind appended after it takes a number no member already
    /// holds.
    /// </summary>
    RadianceDotObserver = 84
  }
}
