/// <summary>
/// Maps each component kind of the Attack context to a fixed integer index from 0 to 47, and lists
/// the name and type that belong to each index. The constants, componentNames and componentTypes
/// form three parallel tables: a constant's value is the position of its entry in both arrays.
/// AttackContext hands the count and both arrays to Entitas, which uses an index to find a
/// component slot on an entity and the arrays to label and identify what sits there. Any change
/// must edit all three tables together.
/// </summary>
public static class AttackComponentsLookup {

    /// <summary>
    /// Indices are dense and start at 0, so each constant doubles as an array position. The order
    /// follows the full type names in componentTypes, which is why Avatar, from the FirstHero boss
    /// namespace, comes first and Delay through PromiseHandle, from the timer delays, come next.
    /// </summary>
    public const int Avatar = 0;
    public const int CrystalSwordAttack = 1;
    public const int Delay = 2;
    public const int DelayDuration = 3;
    /// <summary>
    /// Indices 8 through 38 all belong to Gameplay.Combat.Attacks; 39 to 45 are the shared
    /// Gameplay.Components, and 46 and 47 are the effect producer and target.
    /// </summary>
    public const int DelayedAction = 4;
    public const int FrameDelay = 5;
    public const int PromiseHandle = 6;
    public const int ElementalLeg = 7;
    public const int AttackProjectile = 8;
    public const int AttackProjectileGuaranteed = 9;
    public const int BeforeParryCheckTiming = 10;
    public const int Blocked = 11;
    public const int BlowUpIfLethal = 12;
    public const int CheckingParry = 13;
    public const int DealtDamage = 14;
    public const int Effects = 15;
    public const int Element = 16;
    public const int GuaranteedEffects = 17;
    public const int HitImpactPosition = 18;
    public const int ImpactPrefab = 19;
    public const int MissSounds = 20;
    public const int Origin = 21;
    public const int Parried = 22;
    public const int ParryCheckDuration = 23;
    public const int ParryCheckTimer = 24;
    public const int ParryFxScale = 25;
    public const int Perilous = 26;
    public const int PlayerAttack = 27;
    public const int ProjectileFromBackground = 28;
    public const int ReadyToDealDamage = 29;
    public const int ReadyToHit = 30;
    public const int RetainHandle = 31;
    public const int Ripostable = 32;
    public const int RiposteSwing = 33;
    public const int SimpleAttack = 34;
    public const int StrikeSpritesPath = 35;
    public const int StrongAttack = 36;
    public const int VibranceSpell = 37;
    public const int WindingUp = 38;
    public const int Damage = 39;
    public const int Destructed = 40;
    public const int EntityLink = 41;
    public const int FrontOrder = 42;
    public const int Id = 43;
    public const int SpellLink = 44;
    public const int WorldPosition = 45;
    public const int Producer = 46;
    public const int Target = 47;

    /// <summary>
    /// One past the highest index, 47. AttackContext passes it to Entitas to size each entity's
    /// component storage, so adding a kind without raising this count leaves no slot for the new
    /// index.
    /// </summary>
    public const int TotalComponents = 48;

    /// <summary>
    /// Entry i is the display name for index i; for example, componentNames[16] is "Element",
    /// matching the constant Element = 16. The array length must equal TotalComponents.
    /// </summary>
    public static readonly string[] componentNames = {
        "Avatar",
        "CrystalSwordAttack",
        "Delay",
        "DelayDuration",
        "DelayedAction",
        "FrameDelay",
        "PromiseHandle",
        "ElementalLeg",
        "AttackProjectile",
        "AttackProjectileGuaranteed",
        "BeforeParryCheckTiming",
        "Blocked",
        "BlowUpIfLethal",
        "CheckingParry",
        "DealtDamage",
        "Effects",
        "Element",
        "GuaranteedEffects",
        "HitImpactPosition",
        "ImpactPrefab",
        "MissSounds",
        "Origin",
        "Parried",
        "ParryCheckDuration",
        "ParryCheckTimer",
        "ParryFxScale",
        "Perilous",
        "PlayerAttack",
        "ProjectileFromBackground",
        "ReadyToDealDamage",
        "ReadyToHit",
        "RetainHandle",
        "Ripostable",
        "RiposteSwing",
        "SimpleAttack",
        "StrikeSpritesPath",
        "StrongAttack",
        "VibranceSpell",
        "WindingUp",
        "Damage",
        "Destructed",
        "EntityLink",
        "FrontOrder",
        "Id",
        "SpellLink",
        "WorldPosition",
        "Producer",
        "Target"
    };

    /// <summary>
    /// Entry i is the type stored at index i, so Element = 16 maps to ElementComponent and
    /// ProjectileFromBackground = 28 maps to ProjectileFromBackgroundComponent; a constant's name
    /// can drop its type's Component suffix. Inserting a kind in the middle shifts every later
    /// constant, name and type by one, and all three must shift together, or components land under
    /// the wrong index.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AvatarComponent),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordAttack),
        typeof(Common.Timers.Delays.DelayComponent),
        typeof(Common.Timers.Delays.DelayDurationComponent),
        typeof(Common.Timers.Delays.DelayedAction),
        typeof(Common.Timers.Delays.FrameDelayComponent),
        typeof(Common.Timers.Delays.PromiseHandle),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementalLegComponent),
        typeof(Gameplay.Combat.Attacks.AttackProjectile),
        typeof(Gameplay.Combat.Attacks.AttackProjectileGuaranteed),
        typeof(Gameplay.Combat.Attacks.BeforeParryCheckTiming),
        typeof(Gameplay.Combat.Attacks.Blocked),
        typeof(Gameplay.Combat.Attacks.BlowUpIfLethal),
        typeof(Gameplay.Combat.Attacks.CheckingParry),
        typeof(Gameplay.Combat.Attacks.DealtDamage),
        typeof(Gameplay.Combat.Attacks.Effects),
        typeof(Gameplay.Combat.Attacks.ElementComponent),
        typeof(Gameplay.Combat.Attacks.GuaranteedEffects),
        typeof(Gameplay.Combat.Attacks.HitImpactPosition),
        typeof(Gameplay.Combat.Attacks.ImpactPrefab),
        typeof(Gameplay.Combat.Attacks.MissSounds),
        typeof(Gameplay.Combat.Attacks.Origin),
        typeof(Gameplay.Combat.Attacks.Parried),
        typeof(Gameplay.Combat.Attacks.ParryCheckDuration),
        typeof(Gameplay.Combat.Attacks.ParryCheckTimer),
        typeof(Gameplay.Combat.Attacks.ParryFxScale),
        typeof(Gameplay.Combat.Attacks.Perilous),
        typeof(Gameplay.Combat.Attacks.PlayerAttack),
        typeof(Gameplay.Combat.Attacks.ProjectileFromBackgroundComponent),
        typeof(Gameplay.Combat.Attacks.ReadyToDealDamage),
        typeof(Gameplay.Combat.Attacks.ReadyToHit),
        typeof(Gameplay.Combat.Attacks.RetainHandle),
        typeof(Gameplay.Combat.Attacks.Ripostable),
        typeof(Gameplay.Combat.Attacks.RiposteSwing),
        typeof(Gameplay.Combat.Attacks.SimpleAttack),
        typeof(Gameplay.Combat.Attacks.StrikeSpritesPath),
        typeof(Gameplay.Combat.Attacks.StrongAttack),
        typeof(Gameplay.Combat.Attacks.VibranceSpellComponent),
        typeof(Gameplay.Combat.Attacks.WindingUp),
        typeof(Gameplay.Components.Damage),
        typeof(Gameplay.Components.Destructed),
        typeof(Gameplay.Components.EntityLink),
        typeof(Gameplay.Components.FrontOrder),
        typeof(Gameplay.Components.Id),
        typeof(Gameplay.Components.SpellLink),
        typeof(Gameplay.Components.WorldPosition),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target)
    };
}
