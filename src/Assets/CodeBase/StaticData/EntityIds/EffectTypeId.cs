/*
 * Defines an int-backed enum of effect identifiers and turns off compiler warning CS1591 (missing
 * XML documentation on publicly visible members) for the rest of the file, so these undocumented
 * members build without that warning. The enum holds no logic: each member is given an explicit
 * number, with None at 0. The numbers are not contiguous, and several are written with C# digit
 * separators. A member written like 73_1 is therefore the plain integer 731, not a sub-value of
 * 73. Members from 1001 upward sit in #region blocks, which only fold the code in the editor and
 * change no value.
 */
#pragma warning disable CS1591

namespace Assets.CodeBase.StaticData.EntityIds
{
    /// <summary>
    /// No underlying type is given, so the enum is backed by int. The source is not in numeric
    /// order, and Enum.GetValues returns members sorted by value. ChangeEffectiveArmorPercentage
    /// (821), for example, comes after the 300s and before 1001, not next to ChangeArmorPercentage.
    /// </summary>
    public enum EffectTypeId
    {
        /// <summary>
        /// None is 0, which is default(EffectTypeId), so an unassigned field or a freshly allocated
        /// array element reads as None.
        /// </summary>
        None = 0,
        Bleed = 1,
        RadianceDot = 2,
        CosmosDot = 3,
        SlumberwrathBleed = 4,
        Damage = 5,
        ApplyHealingOverTime = 6,
        PureDamage = 7,
        /// <summary>
        /// No member has the value 8. Casting 8 to this enum still compiles, but it yields an
        /// unnamed value: ToString() returns "8" and Enum.IsDefined returns false.
        /// </summary>
        ActivateSkill = 9,
        Block = 10,
        BarrelRegen = 11,
        BarrelProtection = 12,
        BarrelLifesteal = 13,
        BarrelBlessing = 14,
        Stun = 15,
        StunStatus = 16,
        /// <summary>
        /// The value 17 is skipped here, so it is likewise not a defined member.
        /// </summary>
        CosmosDmgIncrease = 18,
        HealOnDamageTaken = 19,
        DamageAfterHeal = 20,
        DamageAfterDamage = 21,
        ApplyAwesomenessChanges = 22,
        SelfHeal = 23,
        Heal = 24,
        DamageOnNextHitPercent = 25,
        DamageOnNextHitFlat = 26,
        BlockHeal = 27,
        HealByDamage = 28,
        Cleanse = 29,
        HpStaminaRegenVibrance = 30,
        HealWithStamina = 31,
        DamageWithStamina = 32,
        HealOnBlock = 33,
        StaminaChange = 34,
        Silence = 35,
        SilenceStatus = 36,
        Invulnerable = 37,
        InvulnerableStatus = 38,
        EffectImmune = 39,
        EffectImmuneStatus = 40,
        Immortal = 41,
        ImmortalStatus = 42,
        IgnorePhysDamage = 43,
        ReflectPhysDamage = 44,
        IgnoreAndReflectPhysDamage = 45,
        ArmorAndIgnoreLowPhysDamage = 46,
        AmplifyDamageOnLowHP = 47,
        RTSR = 48,
        HOTStatus = 49,
        HealOnRiposte = 50,
        LightningStrikesTwice = 51,
        RippersFeast = 52,
        ToxicBlowOnRiposte = 53,
        ToxicBlow = 54,
        Explosion = 55,
        ExplosionWithBleed = 56,
        ExplosionWithArmor = 57,
        BloodEnchant = 58,
        RadianceEnchant = 59,
        BloodExplosionVibrance = 60,
        BloodHealVibrance = 61,
        RageOnBlocked = 62,
        /// <summary>
        /// The underscore is only a digit separator. 62_01 is 6201, and RageDropOnParry on the next
        /// line is 6202, both far from RageOnBlocked's 62. A range or equality test around 62 does
        /// not reach them.
        /// </summary>
        RageOnRiposte = 62_01,
        RageDropOnParry = 62_02,
        MidgetKnifeBleed = 63,
        MidgetMutantAttackBuff = 64,
        MidgetMutantHealOnPlayerHeal = 65,
        InvulnerableAndHealWithDamage = 66,
        InvulnerableAndReflectDamage = 67,
        ImmortalAndHealWithDamage = 68,
        ImmortalAndReflectDamage = 69,
        HunchmanWartExplosion = 70,
        Lightning = 71,
        Shock = 72,
        Fireball = 73,
        /// <summary>
        /// 73_1 is 731 and 73_2 is 732, so Fireball, Fireball2 and Fireball3 are not consecutive
        /// integers. The same separator pattern recurs below, for example 166_1 is 1661 and 305_3
        /// is 3053.
        /// </summary>
        Fireball2 = 73_1,
        Fireball3 = 73_2,
        FireballOnAttack = 74,
        EmptyAoe = 75,
        BloodDotVampire = 76,
        BloodDotIncreaseAttack = 77,
        ConsumeBloodDotsApplyHealByDamage = 78,
        IncreaseDamage = 79,
        AddHpIncrease = 80,
        AddCritModifier = 81,
        ChangeArmorPercentage = 82,
        /// <summary>
        /// 8_21 is 821, unrelated numerically to ChangeArmorPercentage's 82 despite the shared
        /// leading digits.
        /// </summary>
        ChangeEffectiveArmorPercentage = 8_21,
        /// <summary>
        /// 8_211 is 8211, the largest value in the enum. Code that sizes a table by the highest
        /// member would need at least 8212 slots.
        /// </summary>
        ChangeEffectiveArmorPercentageReapply = 8_211,
        ChangeResistFire = 83,
        ChangeResistBlood = 84,
        ChangeResistMeta = 85,
        ChangeResistRadiance = 86,
        IncreaseElementalProcChance = 87,
        AddCosmosDmgIncrease = 88,
        AddBloodDmgIncrease = 89,
        /// <summary>
        /// The value 90 is unused, between AddBloodDmgIncrease (89) and AddRadianceDmgIncrease
        /// (91).
        /// </summary>
        AddRadianceDmgIncrease = 91,
        IncreaseMinDamage = 92,
        IncreaseMaxDamage = 93,
        AddIgnoreArmor = 94,
        IncreaseHPRegen = 95,
        DotCleanse = 96,
        ExplosionNotAffectingSelf = 97,
        RadianceDamageBuffVibrance = 98,
        SedateAnimal = 99,
        AttackDamageChange = 100,
        NonConsumingLightning = 101,
        LightningStorm = 102,
        BloodExplosionVibrance2 = 103,
        AddItemAscensionChance = 104,
        AddItemAscensionChanceStatus = 105,
        ResolveRandomRing = 106,
        DamageToGold = 107,
        DamageToGoldStatus = 108,
        DamageTwiceWithStamina1 = 109,
        AttackDamageChangeGhostingDamage1 = 110,
        FloorSeekingLightning = 111,
        EnergyBeamDamage = 112,
        BleedAmplifyOnParry = 113,
        BleedAmplify = 114,
        /// <summary>
        /// Values 115 through 127 are unused, so the sequence jumps from BleedAmplify (114) to
        /// Poison (128).
        /// </summary>
        Poison = 128,
        PoisonAmplify = 129,
        PoisonEnchant = 130,
        PoisonPercentage = 131,
        PoisonPercentageAmplify = 132,
        PoisonPercentageEnchant = 133,
        RadianceAmplify = 141,
        BlockHealReapply = 142,
        /// <summary>
        /// Values 134 to 140 are unused, between PoisonPercentageEnchant (133) and RadianceAmplify
        /// (141).
        /// </summary>
        Burn = 143,
        BurnAmplify = 144,
        BurnEnchant = 145,
        IncreaseSwiftnessPercentage = 146,
        AddLifeStealPerc = 147,
        ChargeReversalFireAutoGain = 148,
        /// <summary>
        /// 14_81 is 1481, and the next two members are 1482 and 1483. They fall numerically between
        /// LeechPrinceLifeDrain (1408) and FirstHeroFireStun (1501), although they are declared far
        /// from those region blocks.
        /// </summary>
        ChargeReversalFireAutoGainBoosted = 14_81,
        ChargeReversalFireAutoGainBoosted2 = 14_82,
        ChargeReversalFireAutoGainBoosted3 = 14_83,
        ReversalLightningBuildupStatus = 149,
        ParryHint = 150,
        ParryHintStatus = 151,
        LifeDrain = 152,
        Weakness = 153,
        WeaknessStatus = 154,
        CorpseExplosion = 155,
        LeechPrinceCorpseExplosionApplier = 156,
        CorpseExplosionStatusApplier = 157,
        PoisonShield = 158,
        PoisonShieldStatus = 159,
        ZeroStaminaStun = 160,
        HealAndStamina = 161,
        BloodShield = 162,
        RadianceShield = 163,
        FireShield = 164,
        IceBarrier = 165,
        Meteor = 166,
        /// <summary>
        /// 166_1 is 1661 and 166_2 is 1662. The PoisonDrop, PoisonCloud and GlacierGeyser groups
        /// below follow the same pattern.
        /// </summary>
        Meteor2 = 166_1,
        Meteor3 = 166_2,
        PoisonDrop = 167,
        PoisonDrop2 = 167_1,
        PoisonDrop3 = 167_2,
        PoisonCloud = 168,
        PoisonCloud2 = 168_1,
        PoisonCloud3 = 168_2,
        GlacierGeyser = 169,
        GlacierGeyser2 = 169_1,
        GlacierGeyser3 = 169_2,
        /// <summary>
        /// 169_3 is 1693, continuing after GlacierGeyser2 (1691) and GlacierGeyser3 (1692).
        /// </summary>
        GlacierGeyserNoFrost = 169_3,
        Frost = 170,
        FrostAmplify = 171,
        FrostEnchant = 172,
        GroundBlast = 173,
        FireSwirl = 174,
        /// <summary>
        /// 17_41 is 1741 and 17_42 is 1742. Separator placement does not matter, so 174_1 would
        /// give the same number. Both land just above the Clockwork King block (1701 to 1704).
        /// </summary>
        FireSwirl2 = 17_41,
        FireSwirl3 = 17_42,
        RadianceAmplifyOnParry = 175,
        BurnAmplifyOnParry = 176,
        FrostAmplifyOnParry = 177,
        PoisonAmplifyOnParry = 178,
        GlacierGeyserVibrance = 179,
        PoisonCloudVibrance = 180,
        HealOnParry = 181,
        SimpleRadianceVibrance = 182,
        SimpleBloodVibrance = 183,
        SimplePoisonVibrance = 184,
        SimpleFireVibrance = 185,
        SimpleIceVibrance = 186,
        StaminaCostDebuff = 187,
        DamageIncreaseForStamina = 188,
        /// <summary>
        /// 1_88_1 is 1881 and 1_88_2 is 1882, above the Cannonball block's 1801 to 1804.
        /// </summary>
        DamageIncreaseForStamina2 = 1_88_1,
        DamageIncreaseForStamina3 = 1_88_2,
        BloodBlast = 189,
        BloodBlastOnBleed = 190,
        /// <summary>
        /// The value 191 is unused, between BloodBlastOnBleed (190) and PoisonGoldVibrance (192).
        /// </summary>
        PoisonGoldVibrance = 192,
        EnchantEmpowerVibrance = 193,
        EnchantEmpower = 194,
        RadialBlastWave = 195,
        RadialBlastWaveOnHit = 195_1,
        RadialBlastWaveVibrance = 196,
        ChangeResistIce = 197,
        ChangeResistPoison = 198,
        BloodBreakVibrance = 199,
        RadianceBreakVibrance = 200,
        FireBreakVibrance = 201,
        IceBreakVibrance = 202,
        PoisonBreakVibrance = 203,
        IceBarrierVibrance = 204,
        ElementalBarrier = 205,
        ElementalBarrierVibrance = 206,
        ElectricDamage = 207,
        Freeze = 208,
        FreezeBuildupGainer = 209,
        FreezeApplier = 210,
        FreezeBuildupStatus = 211,
        AllSpellCooldownChange = 212,
        /// <summary>
        /// The value 213 is skipped, between AllSpellCooldownChange (212) and this member at 214.
        /// </summary>
        AllSpellCooldownChangeOnParry = 214,
        AllSpellCooldownChangeOnRiposte = 215,
        StaminaOnParry = 216,
        PercentageHeal = 217,
        PercentageHealOnParry = 218,
        HealByRiposteDamage = 219,
        BloodBreakOnHit = 220,
        RadianceBreakOnHit = 221,
        FireBreakOnHit = 222,
        IceBreakOnHit = 223,
        PoisonBreakOnHit = 224,
        AutoParry = 225,
        GiveGold = 226,
        ChangeSpellpower = 227,
        ChangeAbsorption = 228,
        DamageNonSelf = 229,
        RadialBlastWavePlayerOnly = 230,
        DamageBossAddsOnly = 231,
        DamagePlayerOnly = 232,
        BleedAmplifyPlayerOnly = 233,
        RadianceAmplifyPlayerOnly = 234,
        PoisonAmplifyPlayerOnly = 235,
        BurnAmplifyPlayerOnly = 236,
        PoisonPercentageAmplifyPlayerOnly = 237,
        FrostAmplifyPlayerOnly = 238,
        FreezeBuildupDamageOnFrostPlayerOnly = 239,
        FireBreakReapply = 240,
        IceBreakReapply = 241,
        PoisonBreakReapply = 242,
        RadianceBreakReapply = 243,
        BloodBreakReapply = 244,
        DamageAmplifiedByRadiance = 245,
        DamageAmplifiedByBleed = 246,
        /// <summary>
        /// The value 247 is unused, between DamageAmplifiedByBleed (246) and StackableDecreaseMaxHp
        /// (248).
        /// </summary>
        StackableDecreaseMaxHp = 248,
        DamageAmplifiedByBurn = 249,
        PoisonCloudNoTarget = 250,
        Lightning1 = 251,
        LightningStrikesTwice1 = 252,
        LightningStrikesTwice2 = 253,
        BloodExplosion1 = 254,
        BloodExplosionChain1 = 255,
        BloodExplosionChain2 = 256,
        BlowingUpDamage = 257,
        DamageTwiceWithStamina2 = 258,
        AttackDamageChangeGhostingDamage2 = 259,
        ElectricDamagePlayerOnly = 260,
        RavenShield = 261,
        ChangeElementalResist = 262,
        ElementalBreakReapply = 263,
        /// <summary>
        /// 263_1 is 2631, distinct from ElementalBreakReapply's 263.
        /// </summary>
        ElementalBreakWeakReapply = 263_1,
        ChargeBuildup = 264,
        ChargeReversal = 265,
        ChargeDrop = 266,
        ChargeGainOnReceivingDamage = 267,
        FreezeBuildupDecrease = 268,
        RadianceSpikes = 269,
        RadianceSpikes2 = 269_1,
        RadianceSpikes3 = 269_2,
        RadianceEnchantLong = 270,
        FreezeBuildupDamagePlayerOnly = 271,
        /// <summary>
        /// 271_0 is 2710, not 271. The trailing zero makes it a different value from
        /// FreezeBuildupDamagePlayerOnly on the line above, so the two never compare equal.
        /// </summary>
        FreezeBuildupDamage = 271_0,
        PoisonBuffVibrance = 272,
        AddPoisonDmgIncrease = 273,
        AddFireDmgIncrease = 274,
        AddIceDmgIncrease = 275,
        PoisonCloudDamage = 276,
        ChargeDropFire = 277,
        ChargeDropFire2 = 277_1,
        ChargeDropFire3 = 277_2,
        ChargeFireBuildup = 278,
        PoisonExplosion = 279,
        PoisonExplosion2 = 279_1,
        PoisonExplosion3 = 279_2,
        FireStroke = 280,
        FireStrokesStatus = 281,
        FireStrokesOnAttack = 282,
        FireStrokesOnAttack2 = 282_1,
        RavenShieldStatus = 283,
        CursorTrapEffect = 284,
        /// <summary>
        /// 284_1 is 2841, distinct from CursorTrapEffect's 284.
        /// </summary>
        CursorTrapEffectRadiance = 284_1,
        TrapStatusBuildup = 285,
        TrapStatusBuildupGainer = 286,
        IncreaseStaminaRegen = 287,
        SuperStaminaRegen = 288,
        HpIncreaseWithHeal = 289,
        SpellpowerIncTradeResist = 290,
        DamageIncTradeHp = 291,
        DamageIncTradeAbsorption = 292,
        BloodFairy = 293,
        BloodFairy2 = 293_1,
        BloodFairy3 = 293_2,
        BloodComet = 294,
        BloodComet2 = 294_1,
        BloodComet3 = 294_2,
        /// <summary>
        /// The value 295 is unused, between BloodComet3 (2942) and CircleOfIce (296) in declaration
        /// order.
        /// </summary>
        CircleOfIce = 296,
        CircleOfIce2 = 296_1,
        CircleOfIce3 = 296_2,
        IceWeapons = 297,
        IceWeapons2 = 297_1,
        IceWeapons3 = 297_2,
        PoisonSabre = 298,
        PoisonSabre2 = 298_1,
        PoisonSabre3 = 298_2,
        FireStun = 299,
        FireStun2 = 299_1,
        FireStun3 = 299_2,
        LifeExtraction = 300,
        LifeExtraction2 = 300_1,
        LifeExtraction3 = 300_2,
        SpellImmunityShield = 301,
        /// <summary>
        /// 3_011 is 3011, the same number 301_1 would give. SpellImmunityShield on the line above
        /// is 301.
        /// </summary>
        SpellImmunityShieldStatus = 3_011,
        IceOrb = 302,
        IceOrb2 = 302_1,
        IceOrb3 = 302_2,
        Leeches = 303,
        /// <summary>
        /// 3031 is written without a separator but equals 303_1, so it matches the numbering of the
        /// neighbouring groups.
        /// </summary>
        LeechesStatus = 3031,
        StrAgBuff = 304,
        StrAgBuff2 = 304_1,
        StrAgBuff3 = 304_2,
        IceFog = 305,
        /// <summary>
        /// 305_1, 305_2 and 305_3 are 3051, 3052 and 3053.
        /// </summary>
        IceFogWeak = 305_1,
        IceFogWeak2 = 305_2,
        IceFogWeak3 = 305_3,
        RadianceOrb = 306,
        RadianceOrb2 = 306_1,
        RadianceOrb3 = 306_2,
        RadianceBlast = 307,
        /// <summary>
        /// Each NonVibrance member here is its base value with a separator digit. 307_1 is 3071,
        /// 308_1 is 3081, 309_1 is 3091 and 310_1 is 3101.
        /// </summary>
        RadianceBlastNonVibrance = 307_1,
        FireBlast = 308,
        FireBlastNonVibrance = 308_1,
        IceBlast = 309,
        IceBlastNonVibrance = 309_1,
        PoisonBlast = 310,
        PoisonBlastNonVibrance = 310_1,
        ChangeStrength = 311,
        ChangeAgility = 312,
        FireBuffVibrance = 313,
        LifeDrainVibrance = 314,
        LeechNest = 315,
        LeechNest2 = 315_1,
        LeechNest3 = 315_2,
        FireExplosion = 316,
        FireExplosion2 = 316_1,
        FireExplosion3 = 316_2,
        IceBuffVibrance = 317,
        BloodBuffVibrance = 318,
        RadianceBarrier = 319,
        RadianceBarrierVibrance = 320,
        AnyDotHealVibrance = 321,
        DamageConsumingBurn = 322,
        ArmorBreakOnHit = 323,

        BareFistDamage = 324,
        FireBlastOnBurn = 325,
        IceBlastOnFrost = 326,
        BlightBlastOnPoison = 327,
        /// <summary>
        /// RadianceBlastOnGleam (328) is the last value below 1001 written without a separator.
        /// Between 329 and 1000, the only defined values are 731, 732 and 821.
        /// </summary>
        RadianceBlastOnGleam = 328,

        #region Status

        /// <summary>
        /// Every member is assigned explicitly, so moving lines within or between regions never
        /// changes any number.
        /// </summary>
        SpiderFireBuildupStatus = 1001,
        SpiderIceBuildupStatus = 1002,
        SpiderPoisonBuildupStatus = 1003,

        #endregion

        #region Spider

        SpiderFireBuildup = 1004,
        SpiderIceBuildup = 1005,
        SpiderPoisonBuildup = 1006,
        SpiderFireBurst = 1007,
        SpiderIceBurst = 1008,
        SpiderPoisonBurst = 1009,
        SpiderFreezeBuildupOnHit = 1010,
        SpiderPoisonExplosion = 1011,

        /// <summary>
        /// The blank line above does not affect numbering. Values continue from 1011 to 1012.
        /// </summary>
        SpiderSelfFreezeApplier = 1012,
        SpiderSelfFreeze = 1013,
        SpiderFreezeBuildupDamageOnFrost = 1014,

        #endregion

        #region Library

        /// <summary>
        /// 1015 to 1020 are contiguous across the blank line, continuing straight on from the
        /// Spider block's 1014.
        /// </summary>
        LibraryRitualRavenEffect = 1015,
        LibraryRitualUntransformedEffect = 1016,
        LibraryRitualHeroEffect = 1017,

        LibraryRitualRavenStatus = 1018,
        LibraryRitualUntransformedStatus = 1019,
        LibraryRitualHeroStatus = 1020,

        #endregion

        #region ElectricElementalKing

        /// <summary>
        /// 1101 to 1117 are contiguous, and 1021 to 1100 are unused.
        /// </summary>
        PositiveChargeBuildup = 1101,
        NegativeChargeBuildup = 1102,
        PositiveChargeReversal = 1103,
        NegativeChargeReversal = 1104,
        PositiveBallLightning = 1105,
        PositiveFieldDischargeLightning = 1106,
        NegativeFieldDischargeLightning = 1107,
        ElectricTwinLightningDamage = 1108,
        NegativeChargeOnParry = 1109,
        PositiveChargeOnParry = 1110,
        PositiveChargeImpact = 1111,
        NegativeChargeImpact = 1112,
        PositiveChargeConsumeDamage = 1113,
        NegativeChargeConsumeDamage = 1114,
        PositiveChargeDrop = 1115,
        NegativeChargeDrop = 1116,
        ChargeDropExplosion = 1117,

        #endregion

        #region WindElementalKing

        /// <summary>
        /// 1201 to 1207 are contiguous.
        /// </summary>
        WindWallStatusBuildup = 1201,
        WindWallStatusBuildupGainer = 1202,
        WindWallZeroStaminaStun = 1203,
        WindWallFullBuildupStun = 1204,
        WindWallSuppression = 1205,
        WindWallFreezeBuildupGainer = 1206,
        WindWallFullBuildupFreeze = 1207,

        #endregion

        #region BloodElementalKing

        /// <summary>
        /// AutoParryShield is 1301, while the rest of this region runs from 1401 to 1408. The
        /// region therefore does not match a single block of a hundred.
        /// </summary>
        AutoParryShield = 1301,
        DrainLifeAccumulate = 1401,
        BloodWall = 1402,
        SacrificeSummonsWithCount = 1403,
        BloodRain = 1404,
        BloodCutDamage = 1405,
        SacrificeToBloodPikeDamageWithCount = 1406,
        BloodPikes = 1407,
        LeechPrinceLifeDrain = 1408,

        #endregion

        #region FirstHero

        /// <summary>
        /// The sub-groups here are 1501–1505, 1511–1514, 1531–1534, 1541–1547 and 1551–1554. The
        /// range 1521–1530 is unused, as is 1546.
        /// </summary>
        FirstHeroFireStun = 1501,
        FirstHeroLavaCrack = 1502,
        FirstHeroFireRain = 1503,
        FirstHeroFireHammer = 1504,
        FirstHeroFireWave = 1505,

        FirstHeroIceWeapons = 1511,
        FirstHeroIceSpear = 1512,
        FirstHeroIceFog = 1513,
        FirstHeroIceBallDamage = 1514,

        FirstHeroPoisonFlasks = 1531,
        FirstHeroPoisonSabre = 1532,
        FirstHeroPoisonWind = 1533,
        FirstHeroPoisonDrops = 1534,

        FirstHeroRadianceBeamedPikes = 1541,
        FirstHeroRadianceCurvedLightning = 1542,
        FirstHeroRadianceSpikeWave = 1543,
        FirstHeroRadianceZonesGainer = 1544,
        FirstHeroRadianceZonesFullBuildup = 1545,
        FirstHeroRadianceZonesStatusBuildup = 1547,

        FirstHeroBloodCut = 1551,
        FirstHeroBloodKnives = 1552,
        FirstHeroBloodFairies = 1553,
        FirstHeroBloodFliesExplosion = 1554,

        #endregion

        /// <summary>
        /// 1571 and 1572 sit outside any region, directly after the FirstHero block.
        /// </summary>
        UnclesBuff = 1571,
        ApprenticeBuff = 1572,

        /// <summary>
        /// 1601 also sits outside any region, between the FirstHero and Clockwork King blocks.
        /// </summary>
        MorzokPenalty = 1601,

        #region Clockwork King

        /// <summary>
        /// 1701 to 1704 are contiguous. FireSwirl2 and FireSwirl3 (1741, 1742) are declared
        /// elsewhere but sit numerically just above.
        /// </summary>
        DragonBeamEffect = 1701,
        DragonSawDamage = 1702,
        ChangeDragonEyeAbsorption = 1703,
        ChangeDragonEyeResist = 1704,

        #endregion

        #region Cannonball

        /// <summary>
        /// 1801 to 1804 are contiguous, and DamageIncreaseForStamina2 and DamageIncreaseForStamina3
        /// (1881, 1882) are the next values above.
        /// </summary>
        CannonballRepelBuildup = 1801,
        CannonballRepelBuildupGainer = 1802,
        CannonballRepelEffect = 1803,
        /// <summary>
        /// As the last member it has no trailing comma, so adding a member after it means adding a
        /// comma here first.
        /// </summary>
        CannonballRepelStatus = 1804

        #endregion
    }
}
