/// <summary>
/// Provides one cached single-component matcher for each of the 55 Affection components, plus
/// pass-throughs to Entitas AllOf and AnyOf for building compound matchers. Each property hands its
/// component index to GetMatcher. On first access GetMatcher builds an AllOf matcher for that one
/// index, copies the names from AffectionComponentsLookup into it, and stores it in the property's
/// static field. Later reads return that same instance, so every group or collector built from,
/// say, AffectionMatcher.Stun shares one matcher object. The indices must stay in step with
/// AffectionComponentsLookup; they follow that table, not the alphabetical order of the properties.
/// </summary>
public sealed class AffectionMatcher
{
    /// <summary>
    /// These are the backing caches, one per property below. Each stays null until its property is
    /// first read, then keeps the matcher for the rest of the run, since nothing here resets it.
    /// </summary>
    static Entitas.IMatcher<AffectionEntity> _matcherAffectionId;
    static Entitas.IMatcher<AffectionEntity> _matcherAnimationStop;
    static Entitas.IMatcher<AffectionEntity> _matcherAoeAffectionLink;
    static Entitas.IMatcher<AffectionEntity> _matcherAppliedEffect;
    static Entitas.IMatcher<AffectionEntity> _matcherAttackLink;
    static Entitas.IMatcher<AffectionEntity> _matcherBlocked;
    static Entitas.IMatcher<AffectionEntity> _matcherBlowUpIfLethal;
    static Entitas.IMatcher<AffectionEntity> _matcherCategory;
    static Entitas.IMatcher<AffectionEntity> _matcherCooldownChange;
    static Entitas.IMatcher<AffectionEntity> _matcherCooldownReset;
    static Entitas.IMatcher<AffectionEntity> _matcherDamageDealt;
    static Entitas.IMatcher<AffectionEntity> _matcherDelay;
    static Entitas.IMatcher<AffectionEntity> _matcherDelayDuration;
    static Entitas.IMatcher<AffectionEntity> _matcherDelayedAction;
    static Entitas.IMatcher<AffectionEntity> _matcherDestructed;
    static Entitas.IMatcher<AffectionEntity> _matcherEffectDamage;
    static Entitas.IMatcher<AffectionEntity> _matcherEffectImmune;
    static Entitas.IMatcher<AffectionEntity> _matcherEffectLink;
    static Entitas.IMatcher<AffectionEntity> _matcherEffectValue;
    static Entitas.IMatcher<AffectionEntity> _matcherElectric;
    static Entitas.IMatcher<AffectionEntity> _matcherElement;
    static Entitas.IMatcher<AffectionEntity> _matcherFrameDelay;
    static Entitas.IMatcher<AffectionEntity> _matcherFxPrefabPath;
    static Entitas.IMatcher<AffectionEntity> _matcherHealed;
    static Entitas.IMatcher<AffectionEntity> _matcherIgnored;
    static Entitas.IMatcher<AffectionEntity> _matcherImmortality;
    static Entitas.IMatcher<AffectionEntity> _matcherImmunityIgnored;
    static Entitas.IMatcher<AffectionEntity> _matcherInvulnerable;
    static Entitas.IMatcher<AffectionEntity> _matcherItemId;
    static Entitas.IMatcher<AffectionEntity> _matcherKind;
    static Entitas.IMatcher<AffectionEntity> _matcherMutedSounds;
    static Entitas.IMatcher<AffectionEntity> _matcherNextHitModifier;
    static Entitas.IMatcher<AffectionEntity> _matcherOrigin;
    static Entitas.IMatcher<AffectionEntity> _matcherParryHint;
    static Entitas.IMatcher<AffectionEntity> _matcherPercentage;
    static Entitas.IMatcher<AffectionEntity> _matcherProcessingFinished;
    static Entitas.IMatcher<AffectionEntity> _matcherProducer;
    static Entitas.IMatcher<AffectionEntity> _matcherPromiseHandle;
    static Entitas.IMatcher<AffectionEntity> _matcherPrototype;
    static Entitas.IMatcher<AffectionEntity> _matcherPure;
    static Entitas.IMatcher<AffectionEntity> _matcherRage;
    static Entitas.IMatcher<AffectionEntity> _matcherRequestStatRecalculate;
    static Entitas.IMatcher<AffectionEntity> _matcherSecondaryValue;
    static Entitas.IMatcher<AffectionEntity> _matcherSetBonus;
    static Entitas.IMatcher<AffectionEntity> _matcherSilence;
    static Entitas.IMatcher<AffectionEntity> _matcherSoundFxPath;
    static Entitas.IMatcher<AffectionEntity> _matcherSpawningNewSupressed;
    static Entitas.IMatcher<AffectionEntity> _matcherSpellLink;
    static Entitas.IMatcher<AffectionEntity> _matcherStaminaRestored;
    static Entitas.IMatcher<AffectionEntity> _matcherStatChanged;
    static Entitas.IMatcher<AffectionEntity> _matcherStun;
    static Entitas.IMatcher<AffectionEntity> _matcherTarget;
    static Entitas.IMatcher<AffectionEntity> _matcherUnique;
    static Entitas.IMatcher<AffectionEntity> _matcherValueHidden;
    static Entitas.IMatcher<AffectionEntity> _matcherWorldPosition;

    /// <summary>
    /// Matches entities that hold every listed component index. For example, AllOf(20, 54) finds
    /// entities with both EffectDamage and Target. Each call builds a new matcher that is not
    /// cached here.
    /// </summary>
    public static Entitas.IAllOfMatcher<AffectionEntity> AllOf(params int[] indices)
    {
        return Entitas.Matcher<AffectionEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, usually the cached properties, into one that requires all of
    /// them; AllOf(Stun, Target) needs both index 39 and index 54 on an entity.
    /// </summary>
    public static Entitas.IAllOfMatcher<AffectionEntity> AllOf(params Entitas.IMatcher<AffectionEntity>[] matchers)
    {
        return Entitas.Matcher<AffectionEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Matches entities that hold at least one of the listed indices; AnyOf(14, 24) finds entities
    /// flagged Blocked or Ignored.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AffectionEntity> AnyOf(params int[] indices)
    {
        return Entitas.Matcher<AffectionEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Matcher form of AnyOf: AnyOf(Healed, Invulnerable) matches an entity carrying either flag or
    /// both, and the returned interface can be chained with NoneOf to exclude components.
    /// </summary>
    public static Entitas.IAnyOfMatcher<AffectionEntity> AnyOf(params Entitas.IMatcher<AffectionEntity>[] matchers)
    {
        return Entitas.Matcher<AffectionEntity>.AnyOf(matchers);
    }

    /// <summary>
    /// Takes the field by ref so the helper can fill the caller's own static slot. The cast to the
    /// concrete Matcher type gives access to componentNames, which the next steps set.
    /// </summary>
    static Entitas.IMatcher<AffectionEntity> GetMatcher(ref Entitas.IMatcher<AffectionEntity> cached, int index)
    {
        // Null means this component's matcher has not been built yet; after the first call the
        // field is non-null and this branch is skipped.
        if (cached == null)
        {
            var matcher = (Entitas.Matcher<AffectionEntity>)Entitas.Matcher<AffectionEntity>.AllOf(index);
            // Without these names a matcher's text form would list bare indices such as 39 instead
            // of Stun, which makes errors and debug output harder to read.
            matcher.componentNames = AffectionComponentsLookup.componentNames;
            cached = matcher;
        }
        // Every later call returns this same instance, so repeated reads cost only a null check.
        return cached;
    }

    /// <summary>
    /// Index 12 is this component's slot in AffectionComponentsLookup. A wrong number here would
    /// quietly match a different component, because nothing checks that the index and the property
    /// name agree.
    /// </summary>
    public static Entitas.IMatcher<AffectionEntity> AffectionId { get { return GetMatcher(ref _matcherAffectionId, 12); } }
    public static Entitas.IMatcher<AffectionEntity> AnimationStop { get { return GetMatcher(ref _matcherAnimationStop, 13); } }
    public static Entitas.IMatcher<AffectionEntity> AoeAffectionLink { get { return GetMatcher(ref _matcherAoeAffectionLink, 42); } }
    public static Entitas.IMatcher<AffectionEntity> AppliedEffect { get { return GetMatcher(ref _matcherAppliedEffect, 43); } }
    public static Entitas.IMatcher<AffectionEntity> AttackLink { get { return GetMatcher(ref _matcherAttackLink, 44); } }
    public static Entitas.IMatcher<AffectionEntity> Blocked { get { return GetMatcher(ref _matcherBlocked, 14); } }
    public static Entitas.IMatcher<AffectionEntity> BlowUpIfLethal { get { return GetMatcher(ref _matcherBlowUpIfLethal, 15); } }
    public static Entitas.IMatcher<AffectionEntity> Category { get { return GetMatcher(ref _matcherCategory, 45); } }
    public static Entitas.IMatcher<AffectionEntity> CooldownChange { get { return GetMatcher(ref _matcherCooldownChange, 16); } }
    public static Entitas.IMatcher<AffectionEntity> CooldownReset { get { return GetMatcher(ref _matcherCooldownReset, 17); } }
    public static Entitas.IMatcher<AffectionEntity> DamageDealt { get { return GetMatcher(ref _matcherDamageDealt, 18); } }
    /// <summary>
    /// The low indices 0 to 11 are spread over the properties in no alphabetical pattern, so the
    /// index for any added component has to be copied from the lookup, not guessed from its
    /// neighbours.
    /// </summary>
    public static Entitas.IMatcher<AffectionEntity> Delay { get { return GetMatcher(ref _matcherDelay, 0); } }
    public static Entitas.IMatcher<AffectionEntity> DelayDuration { get { return GetMatcher(ref _matcherDelayDuration, 1); } }
    public static Entitas.IMatcher<AffectionEntity> DelayedAction { get { return GetMatcher(ref _matcherDelayedAction, 2); } }
    public static Entitas.IMatcher<AffectionEntity> Destructed { get { return GetMatcher(ref _matcherDestructed, 19); } }
    public static Entitas.IMatcher<AffectionEntity> EffectDamage { get { return GetMatcher(ref _matcherEffectDamage, 20); } }
    public static Entitas.IMatcher<AffectionEntity> EffectImmune { get { return GetMatcher(ref _matcherEffectImmune, 21); } }
    public static Entitas.IMatcher<AffectionEntity> EffectLink { get { return GetMatcher(ref _matcherEffectLink, 46); } }
    public static Entitas.IMatcher<AffectionEntity> EffectValue { get { return GetMatcher(ref _matcherEffectValue, 47); } }
    public static Entitas.IMatcher<AffectionEntity> Electric { get { return GetMatcher(ref _matcherElectric, 22); } }
    public static Entitas.IMatcher<AffectionEntity> Element { get { return GetMatcher(ref _matcherElement, 5); } }
    public static Entitas.IMatcher<AffectionEntity> FrameDelay { get { return GetMatcher(ref _matcherFrameDelay, 3); } }
    public static Entitas.IMatcher<AffectionEntity> FxPrefabPath { get { return GetMatcher(ref _matcherFxPrefabPath, 7); } }
    public static Entitas.IMatcher<AffectionEntity> Healed { get { return GetMatcher(ref _matcherHealed, 23); } }
    public static Entitas.IMatcher<AffectionEntity> Ignored { get { return GetMatcher(ref _matcherIgnored, 24); } }
    public static Entitas.IMatcher<AffectionEntity> Immortality { get { return GetMatcher(ref _matcherImmortality, 25); } }
    public static Entitas.IMatcher<AffectionEntity> ImmunityIgnored { get { return GetMatcher(ref _matcherImmunityIgnored, 26); } }
    public static Entitas.IMatcher<AffectionEntity> Invulnerable { get { return GetMatcher(ref _matcherInvulnerable, 27); } }
    public static Entitas.IMatcher<AffectionEntity> ItemId { get { return GetMatcher(ref _matcherItemId, 28); } }
    public static Entitas.IMatcher<AffectionEntity> Kind { get { return GetMatcher(ref _matcherKind, 48); } }
    public static Entitas.IMatcher<AffectionEntity> MutedSounds { get { return GetMatcher(ref _matcherMutedSounds, 29); } }
    public static Entitas.IMatcher<AffectionEntity> NextHitModifier { get { return GetMatcher(ref _matcherNextHitModifier, 30); } }
    /// <summary>
    /// Origin, Producer and Target each match a component whose field is a Unit, but they are three
    /// separate indices, 6, 50 and 54; matching one says nothing about the others.
    /// </summary>
    public static Entitas.IMatcher<AffectionEntity> Origin { get { return GetMatcher(ref _matcherOrigin, 6); } }
    public static Entitas.IMatcher<AffectionEntity> ParryHint { get { return GetMatcher(ref _matcherParryHint, 31); } }
    public static Entitas.IMatcher<AffectionEntity> Percentage { get { return GetMatcher(ref _matcherPercentage, 49); } }
    public static Entitas.IMatcher<AffectionEntity> ProcessingFinished { get { return GetMatcher(ref _matcherProcessingFinished, 32); } }
    public static Entitas.IMatcher<AffectionEntity> Producer { get { return GetMatcher(ref _matcherProducer, 50); } }
    /// <summary>
    /// Like Element, SetBonus and Target, this property shares its name with a type used by a
    /// component field; inside this class the name means the matcher.
    /// </summary>
    public static Entitas.IMatcher<AffectionEntity> PromiseHandle { get { return GetMatcher(ref _matcherPromiseHandle, 4); } }
    public static Entitas.IMatcher<AffectionEntity> Prototype { get { return GetMatcher(ref _matcherPrototype, 51); } }
    public static Entitas.IMatcher<AffectionEntity> Pure { get { return GetMatcher(ref _matcherPure, 33); } }
    public static Entitas.IMatcher<AffectionEntity> Rage { get { return GetMatcher(ref _matcherRage, 8); } }
    public static Entitas.IMatcher<AffectionEntity> RequestStatRecalculate { get { return GetMatcher(ref _matcherRequestStatRecalculate, 34); } }
    public static Entitas.IMatcher<AffectionEntity> SecondaryValue { get { return GetMatcher(ref _matcherSecondaryValue, 52); } }
    public static Entitas.IMatcher<AffectionEntity> SetBonus { get { return GetMatcher(ref _matcherSetBonus, 35); } }
    public static Entitas.IMatcher<AffectionEntity> Silence { get { return GetMatcher(ref _matcherSilence, 36); } }
    public static Entitas.IMatcher<AffectionEntity> SoundFxPath { get { return GetMatcher(ref _matcherSoundFxPath, 9); } }
    public static Entitas.IMatcher<AffectionEntity> SpawningNewSupressed { get { return GetMatcher(ref _matcherSpawningNewSupressed, 53); } }
    public static Entitas.IMatcher<AffectionEntity> SpellLink { get { return GetMatcher(ref _matcherSpellLink, 10); } }
    public static Entitas.IMatcher<AffectionEntity> StaminaRestored { get { return GetMatcher(ref _matcherStaminaRestored, 37); } }
    public static Entitas.IMatcher<AffectionEntity> StatChanged { get { return GetMatcher(ref _matcherStatChanged, 38); } }
    public static Entitas.IMatcher<AffectionEntity> Stun { get { return GetMatcher(ref _matcherStun, 39); } }
    /// <summary>
    /// Index 54 is the highest in use; the 55 properties cover 0 through 54, each index exactly
    /// once.
    /// </summary>
    public static Entitas.IMatcher<AffectionEntity> Target { get { return GetMatcher(ref _matcherTarget, 54); } }
    public static Entitas.IMatcher<AffectionEntity> Unique { get { return GetMatcher(ref _matcherUnique, 40); } }
    public static Entitas.IMatcher<AffectionEntity> ValueHidden { get { return GetMatcher(ref _matcherValueHidden, 41); } }
    public static Entitas.IMatcher<AffectionEntity> WorldPosition { get { return GetMatcher(ref _matcherWorldPosition, 11); } }
}
