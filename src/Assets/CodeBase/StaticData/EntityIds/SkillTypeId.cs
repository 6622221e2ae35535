/*
 * Names each skill by an explicit integer id. Unknown is 0 and Disappear is 1, set apart from the
 * rest, which rise from 100020 to 100635. Because the values are explicit, members can be
 * reordered freely, but changing a number turns it into a different skill.
 */
namespace Assets.CodeBase.StaticData.EntityIds
{
    public enum SkillTypeId
    {
        /// <summary>
        /// Unknown is 0, so default(SkillTypeId) and any uninitialised field read as Unknown.
        /// </summary>
        Unknown = 0,
        Disappear = 1,
        Fireball = 100020,
        Bleed = 100190,
        Fury = 100231,
        RadianceHealVibrance = 100240,
        FrostRadianceBuffVibrance = 100241,
        BleedRadianceBuffVibrance = 100250,
        Lightning = 100260,
        DamageWithStamina = 100270,
        BleedExplosionVibrance = 100290,

        SelfChargeReversal = 100291,
        BloodBoil = 100292,
        Meteor = 100293,
        PoisonDroplet = 100294,
        PoisonCloud = 100295,
        FireSwirl = 100296,
        GlacierGeyser = 100391,
        BurnGlacierGeyserVibrance = 100392,
        ToxicFlames = 100491,

        ToxicGreed = 100492,

        StickyEnchants = 100493,
        Scorch = 100494,

        BloodBreak = 100495,   
        RadianceBreak = 100496,
        FireBreak = 100497,
        IceBreak = 100498,
        PoisonBreak = 100499,

        HotBlood = 100500,

        BurnFrozenShellVibrance = 100601,

        ProtectiveMantle = 100602,

        BloodExplosion = 100603,

        PoisonHealVibrance = 100604,
        BleedPoisonBuffVibrance = 100605,

        BloodFairy = 100606,

        IceFog = 100607,

        BloodComet = 100608,

        FireExplosion = 100609,

        CircleOfIce = 100610,

        IceWeapons = 100611,
        PoisonSabre = 100612,

        FireStun = 100613,

        LifeExtraction = 100614,

        SpellImmunityShield = 100615,
        
        IceOrb = 100616,
        StrAgBuff = 100617,

        RadianceOrb = 100618,
        
        FrostRadianceBlastVibrance = 100619,
        PoisonFireBlastVibrance = 100620,
        PoisonIceBlastVibrance = 100621,
        GleamPoisonBlastVibrance = 100622,
        BleedFireBuffVibrance = 100623,
        LifeDrainVibrance = 100624,
        LeechNest = 100625,
        BleedIceBuffVibrance = 100626,
        FrostBloodBuffVibrance = 100627,

        /// <summary>
        /// No member has the value 100628; the run jumps from 100627 to 100629. Casting 100628 to
        /// SkillTypeId gives an unnamed value that Enum.IsDefined rejects.
        /// </summary>
        GleamRadianceBarrierVibrance = 100629,
        RadianceSpikes = 100630,
        BurnHealVibrance = 100631,
        FrostHealVibrance = 100632,
        PoisonMist = 100633,
        GleamHealVibrance = 100634,
        BleedHealVibrance = 100635,
    }
}
