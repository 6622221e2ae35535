/*
 * Maps each component of the Affection context to a fixed integer index, and holds two parallel
 * arrays giving each index's display name and its component type. The Affection context passes the
 * count and both arrays to its base constructor, so entities use these numbers as slots in their
 * component storage. The three parts must stay aligned: constant N, componentNames[N] and
 * componentTypes[N] all describe the same component. For example, Stun is 39, componentNames[39]
 * is "Stun" and componentTypes[39] is Gameplay.EffectProcessing.Affection.Stun.
 */
using System;

public static class AffectionComponentsLookup
{
    /// <summary>
    /// Indexes 0 to 4 are the delay and timer components from Common.Timers.Delays. The whole table
    /// runs without gaps from 0 up to TotalComponents minus one.
    /// </summary>
    public const int Delay = 0;
    public const int DelayDuration = 1;
    public const int DelayedAction = 2;
    public const int FrameDelay = 3;
    public const int PromiseHandle = 4;
    /// <summary>
    /// Indexes 5 and 6 come from the combat attacks namespace, and 7 to 11 from the general
    /// gameplay components namespace.
    /// </summary>
    public const int Element = 5;
    public const int Origin = 6;
    public const int FxPrefabPath = 7;
    public const int Rage = 8;
    public const int SoundFxPath = 9;
    public const int SpellLink = 10;
    public const int WorldPosition = 11;
    /// <summary>
    /// Indexes 12 to 41 are the affection-specific components, listed alphabetically by type name
    /// within this block.
    /// </summary>
    public const int AffectionId = 12;
    public const int AnimationStop = 13;
    public const int Blocked = 14;
    public const int BlowUpIfLethal = 15;
    public const int CooldownChange = 16;
    public const int CooldownReset = 17;
    public const int DamageDealt = 18;
    public const int Destructed = 19;
    public const int EffectDamage = 20;
    public const int EffectImmune = 21;
    public const int Electric = 22;
    public const int Healed = 23;
    public const int Ignored = 24;
    public const int Immortality = 25;
    public const int ImmunityIgnored = 26;
    public const int Invulnerable = 27;
    public const int ItemId = 28;
    public const int MutedSounds = 29;
    public const int NextHitModifier = 30;
    public const int ParryHint = 31;
    public const int ProcessingFinished = 32;
    public const int Pure = 33;
    public const int RequestStatRecalculate = 34;
    public const int SetBonus = 35;
    public const int Silence = 36;
    public const int StaminaRestored = 37;
    public const int StatChanged = 38;
    public const int Stun = 39;
    public const int Unique = 40;
    public const int ValueHidden = 41;
    /// <summary>
    /// Indexes 42 to 54 are the shared effect components, the last block in the table.
    /// </summary>
    public const int AoeAffectionLink = 42;
    public const int AppliedEffect = 43;
    public const int AttackLink = 44;
    public const int Category = 45;
    public const int EffectLink = 46;
    public const int EffectValue = 47;
    public const int Kind = 48;
    public const int Percentage = 49;
    public const int Producer = 50;
    public const int Prototype = 51;
    public const int SecondaryValue = 52;
    public const int SpawningNewSupressed = 53;
    public const int Target = 54;

    /// <summary>
    /// Equals the highest index (54) plus one, and equals the length of both arrays (55 entries
    /// each). The context uses this number as its component count, so adding a component means
    /// adding a constant, a name and a type, then raising this value.
    /// </summary>
    public const int TotalComponents = 55;

    /// <summary>
    /// Holds display names indexed by the constants above, so componentNames[Kind] is "Kind". Each
    /// entry matches its constant's identifier, and the order must match componentTypes.
    /// </summary>
    public static readonly string[] componentNames = {
        "Delay",
        "DelayDuration",
        "DelayedAction",
        "FrameDelay",
        "PromiseHandle",
        "Element",
        "Origin",
        "FxPrefabPath",
        "Rage",
        "SoundFxPath",
        "SpellLink",
        "WorldPosition",
        "AffectionId",
        "AnimationStop",
        "Blocked",
        "BlowUpIfLethal",
        "CooldownChange",
        "CooldownReset",
        "DamageDealt",
        "Destructed",
        "EffectDamage",
        "EffectImmune",
        "Electric",
        "Healed",
        "Ignored",
        "Immortality",
        "ImmunityIgnored",
        "Invulnerable",
        "ItemId",
        "MutedSounds",
        "NextHitModifier",
        "ParryHint",
        "ProcessingFinished",
        "Pure",
        "RequestStatRecalculate",
        "SetBonus",
        "Silence",
        "StaminaRestored",
        "StatChanged",
        "Stun",
        "Unique",
        "ValueHidden",
        "AoeAffectionLink",
        "AppliedEffect",
        "AttackLink",
        "Category",
        "EffectLink",
        "EffectValue",
        "Kind",
        "Percentage",
        "Producer",
        "Prototype",
        "SecondaryValue",
        "SpawningNewSupressed",
        "Target"
    };

    /// <summary>
    /// Holds the component types, indexed and ordered exactly like componentNames. A mismatch here
    /// would link a component index to the wrong type in the context's metadata.
    /// </summary>
    public static readonly Type[] componentTypes = {
        typeof(Common.Timers.Delays.DelayComponent),
        typeof(Common.Timers.Delays.DelayDurationComponent),
        typeof(Common.Timers.Delays.DelayedAction),
        typeof(Common.Timers.Delays.FrameDelayComponent),
        typeof(Common.Timers.Delays.PromiseHandle),
        typeof(Gameplay.Combat.Attacks.ElementComponent),
        typeof(Gameplay.Combat.Attacks.Origin),
        typeof(Gameplay.Components.FxPrefabPath),
        typeof(Gameplay.Components.Rage),
        typeof(Gameplay.Components.SoundFxPath),
        typeof(Gameplay.Components.SpellLink),
        typeof(Gameplay.Components.WorldPosition),
        typeof(Gameplay.EffectProcessing.Affection.AffectionId),
        typeof(Gameplay.EffectProcessing.Affection.AnimationStop),
        typeof(Gameplay.EffectProcessing.Affection.Blocked),
        typeof(Gameplay.EffectProcessing.Affection.BlowUpIfLethal),
        typeof(Gameplay.EffectProcessing.Affection.CooldownChange),
        typeof(Gameplay.EffectProcessing.Affection.CooldownReset),
        typeof(Gameplay.EffectProcessing.Affection.DamageDealt),
        typeof(Gameplay.EffectProcessing.Affection.Destructed),
        typeof(Gameplay.EffectProcessing.Affection.EffectDamage),
        typeof(Gameplay.EffectProcessing.Affection.EffectImmune),
        typeof(Gameplay.EffectProcessing.Affection.Electric),
        typeof(Gameplay.EffectProcessing.Affection.Healed),
        typeof(Gameplay.EffectProcessing.Affection.Ignored),
        typeof(Gameplay.EffectProcessing.Affection.Immortality),
        typeof(Gameplay.EffectProcessing.Affection.ImmunityIgnored),
        typeof(Gameplay.EffectProcessing.Affection.Invulnerable),
        typeof(Gameplay.EffectProcessing.Affection.ItemId),
        typeof(Gameplay.EffectProcessing.Affection.MutedSounds),
        typeof(Gameplay.EffectProcessing.Affection.NextHitModifier),
        typeof(Gameplay.EffectProcessing.Affection.ParryHint),
        typeof(Gameplay.EffectProcessing.Affection.ProcessingFinished),
        typeof(Gameplay.EffectProcessing.Affection.Pure),
        typeof(Gameplay.EffectProcessing.Affection.RequestStatRecalculate),
        typeof(Gameplay.EffectProcessing.Affection.SetBonus),
        typeof(Gameplay.EffectProcessing.Affection.Silence),
        typeof(Gameplay.EffectProcessing.Affection.StaminaRestored),
        typeof(Gameplay.EffectProcessing.Affection.StatChanged),
        typeof(Gameplay.EffectProcessing.Affection.Stun),
        typeof(Gameplay.EffectProcessing.Affection.Unique),
        typeof(Gameplay.EffectProcessing.Affection.ValueHidden),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AoeAffectionLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AppliedEffect),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.AttackLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Category),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectValue),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Kind),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Percentage),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Prototype),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.SecondaryValue),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.SpawningNewSupressed),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target)
    };
}
