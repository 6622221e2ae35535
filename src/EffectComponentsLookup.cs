/// <summary>
/// Maps each Effect-context component to a fixed index from 0 to 82, and TotalComponents (83) sets
/// the size of every entity's component slots. componentNames and componentTypes are parallel to
/// these constants: position i in each array describes the component whose constant is i. For
/// example, Damage = 12, so componentNames[12] is "Damage" and componentTypes[12] is
/// Gameplay.Components.Damage. To add a component, give it a new constant, raise TotalComponents,
/// and put its name and type at that same position in both arrays. If they go out of step, an index
/// will resolve to the wrong name or type.
/// </summary>
public static class EffectComponentsLookup {

    public const int ArtifactLink = 0;
    public const int Delay = 1;
    public const int DelayDuration = 2;
    public const int DelayedAction = 3;
    public const int FrameDelay = 4;
    public const int PromiseHandle = 5;
    public const int Element = 6;
    public const int Origin = 7;
    public const int StrongAttack = 8;
    public const int Parry = 9;
    public const int Affectable = 10;
    public const int AffectionFxPrefabPath = 11;
    public const int Damage = 12;
    public const int Destructed = 13;
    public const int EnchantEffect = 14;
    public const int FxColorize = 15;
    public const int FxLink = 16;
    public const int FxPrefabPath = 17;
    public const int HeroWeaponFx = 18;
    public const int NailedPointIgnored = 19;
    public const int SoundFxPath = 20;
    public const int SpellLink = 21;
    public const int StaminaCost = 22;
    public const int StaminaDrainCoeff = 23;
    public const int VibranceEffect = 24;
    public const int WorldPosition = 25;
    public const int ItemId = 26;
    public const int ValueHidden = 27;
    public const int Absorbed = 28;
    public const int AccompanyingEnchantId = 29;
    public const int Affect = 30;
    public const int Affected = 31;
    public const int AffectedAsInitiator = 32;
    public const int AffectingWithoutTarget = 33;
    public const int Aoe = 34;
    public const int AoeAffectionId = 35;
    public const int AoeAffectionLink = 36;
    public const int AoeSiblingAffections = 37;
    public const int AoeSiblings = 38;
    public const int AppliedEffect = 39;
    public const int AppliedStatus = 40;
    public const int ApplierPrototypeId = 41;
    public const int AttackId = 42;
    public const int AttackLink = 43;
    public const int Buildup = 44;
    public const int BuildupMax = 45;
    public const int BuildupTickValue = 46;
    public const int Category = 47;
    public const int CustomLayerMask = 48;
    public const int Duration = 49;
    public const int EffectId = 50;
    public const int EffectLink = 51;
    public const int EffectValue = 52;
    public const int FullBuildupEffects = 53;
    public const int IconHidden = 54;
    public const int IconPath = 55;
    public const int InitialBuildup = 56;
    public const int Initiator = 57;
    public const int Kind = 58;
    public const int MaxAbsorbed = 59;
    public const int OnAttackEffect = 60;
    public const int OnTargetDiedEffects = 61;
    public const int OriginEffectAoe = 62;
    public const int Percentage = 63;
    public const int Period = 64;
    public const int Permanent = 65;
    public const int PrerequisitesSatisfied = 66;
    public const int Producer = 67;
    public const int Prototype = 68;
    public const int RemainReadyAfterProcessed = 69;
    public const int ReversalEffects = 70;
    public const int ReversalStatusStays = 71;
    public const int Reversible = 72;
    public const int SecondaryValue = 73;
    public const int SpawningNewSupressed = 74;
    public const int StatusApplyFailedReason = 75;
    public const int Target = 76;
    public const int Targeting = 77;
    public const int TimeLeft = 78;
    public const int TimeSinceLastTick = 79;
    public const int Unapplied = 80;
    public const int UnappliedEffectId = 81;
    public const int ValueAmplification = 82;

    public const int TotalComponents = 83;

    public static readonly string[] componentNames = {
        "ArtifactLink",
        "Delay",
        "DelayDuration",
        "DelayedAction",
        "FrameDelay",
        "PromiseHandle",
        "Element",
        "Origin",
        "StrongAttack",
        "Parry",
        "Affectable",
        "AffectionFxPrefabPath",
        "Damage",
        "Destructed",
        "EnchantEffect",
        "FxColorize",
        "FxLink",
        "FxPrefabPath",
        "HeroWeaponFx",
        "NailedPointIgnored",
        "SoundFxPath",
        "SpellLink",
        "StaminaCost",
        "StaminaDrainCoeff",
        "VibranceEffect",
        "WorldPosition",
        "ItemId",
        "ValueHidden",
        "Absorbed",
        "AccompanyingEnchantId",
        "Affect",
        "Affected",
        "AffectedAsInitiator",
        "AffectingWithoutTarget",
        "Aoe",
        "AoeAffectionId",
        "AoeAffectionLink",
        "AoeSiblingAffections",
        "AoeSiblings",
        "AppliedEffect",
        "AppliedStatus",
        "ApplierPrototypeId",
        "AttackId",
        "AttackLink",
        "Buildup",
        "BuildupMax",
        "BuildupTickValue",
        "Category",
        "CustomLayerMask",
        "Duration",
        "EffectId",
        "EffectLink",
        "EffectValue",
        "FullBuildupEffects",
        "IconHidden",
        "IconPath",
        "InitialBuildup",
        "Initiator",
        "Kind",
        "MaxAbsorbed",
        "OnAttackEffect",
        "OnTargetDiedEffects",
        "OriginEffectAoe",
        "Percentage",
        "Period",
        "Permanent",
        "PrerequisitesSatisfied",
        "Producer",
        "Prototype",
        "RemainReadyAfterProcessed",
        "ReversalEffects",
        "ReversalStatusStays",
        "Reversible",
        "SecondaryValue",
        "SpawningNewSupressed",
        "StatusApplyFailedReason",
        "Target",
        "Targeting",
        "TimeLeft",
        "TimeSinceLastTick",
        "Unapplied",
        "UnappliedEffectId",
        "ValueAmplification"
    };

    public static readonly System.Type[] componentTypes = {
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactLink),
        typeof(Common.Timers.Delays.DelayComponent),
        typeof(Common.Timers.Delays.DelayDurationComponent),
        typeof(Common.Timers.Delays.DelayedAction),
        typeof(Common.Timers.Delays.FrameDelayComponent),
        typeof(Common.Timers.Delays.PromiseHandle),
        typeof(Gameplay.Combat.Attacks.ElementComponent),
        typeof(Gameplay.Combat.Attacks.Origin),
        typeof(Gameplay.Combat.Attacks.StrongAttack),
        typeof(Gameplay.Combat.Parry.ParryComponent),
        typeof(Gameplay.Components.Affectable),
        typeof(Gameplay.Components.AffectionFxPrefabPath),
        typeof(Gameplay.Components.Damage),
        typeof(Gameplay.Components.Destructed),
        typeof(Gameplay.Components.EnchantEffect),
        typeof(Gameplay.Components.FxColorize),
        typeof(Gameplay.Components.FxLink),
        typeof(Gameplay.Components.FxPrefabPath),
        typeof(Gameplay.Components.HeroWeaponFx),
        typeof(Gameplay.Components.NailedPointIgnored),
        typeof(Gameplay.Components.SoundFxPath),
        typeof(Gameplay.Components.SpellLink),
        typeof(Gameplay.Components.StaminaCost),
        typeof(Gameplay.Components.StaminaDrainCoeff),
        typeof(Gameplay.Components.VibranceEffectComponent),
        typeof(Gameplay.Components.WorldPosition),
        typeof(Gameplay.EffectProcessing.Affection.ItemId),
        typeof(Gameplay.EffectProcessing.Affection.ValueHidden),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Absorbed),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AccompanyingEnchantId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Affect),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Affected),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AffectedAsInitiator),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AffectingWithoutTarget),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Aoe),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeSiblingAffections),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeSiblings),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AppliedEffect),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AppliedStatus),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.ApplierPrototypeId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AttackId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AttackLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Buildup),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.BuildupMax),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.BuildupTickValue),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Category),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.CustomLayerMask),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Duration),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectValue),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.FullBuildupEffects),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.IconHidden),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.IconPath),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.InitialBuildup),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Initiator),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Kind),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.MaxAbsorbed),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.OnAttackEffectComponent),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.OnTargetDiedEffects),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.OriginEffectAoe),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Percentage),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Period),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Permanent),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.PrerequisitesSatisfied),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Prototype),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.RemainReadyAfterProcessed),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.ReversalEffects),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.ReversalStatusStays),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Reversible),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.SpawningNewSupressed),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.StatusApplyFailedReason),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Targeting),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.TimeLeft),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Unapplied),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.UnappliedEffectId),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.ValueAmplification)
    };

}
