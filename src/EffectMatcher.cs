/// <summary>
/// Supplies cached Entitas matchers for EffectEntity, one static property per component index, plus
/// AllOf and AnyOf shortcuts for building compound matchers. Each property getter builds its
/// single-index AllOf matcher on first read, attaches EffectComponentsLookup.componentNames so a
/// printed matcher can show component names rather than bare numbers, stores it in its private
/// static field and returns that same object afterwards. The 83 properties cover indices 0 through
/// 82, each exactly once. The properties are ordered by name, so an index cannot be inferred from a
/// property's position. The four methods at the end pass straight through to
/// Entitas.Matcher&lt;EffectEntity&gt; and neither cache their result nor attach names.
/// </summary>
public sealed class EffectMatcher
{
    /// <summary>
    /// Backing cache for Absorbed. Like every _matcher field below, it stays null until its
    /// property is first read, and it is written only by that property's getter.
    /// </summary>
    static Entitas.IMatcher<EffectEntity> _matcherAbsorbed;
    static Entitas.IMatcher<EffectEntity> _matcherAccompanyingEnchantId;
    static Entitas.IMatcher<EffectEntity> _matcherAffect;
    static Entitas.IMatcher<EffectEntity> _matcherAffectable;
    static Entitas.IMatcher<EffectEntity> _matcherAffectedAsInitiator;
    static Entitas.IMatcher<EffectEntity> _matcherAffected;
    static Entitas.IMatcher<EffectEntity> _matcherAffectingWithoutTarget;
    static Entitas.IMatcher<EffectEntity> _matcherAffectionFxPrefabPath;
    static Entitas.IMatcher<EffectEntity> _matcherAoeAffectionId;
    static Entitas.IMatcher<EffectEntity> _matcherAoeAffectionLink;
    static Entitas.IMatcher<EffectEntity> _matcherAoe;
    static Entitas.IMatcher<EffectEntity> _matcherAoeSiblingAffections;
    static Entitas.IMatcher<EffectEntity> _matcherAoeSiblings;
    static Entitas.IMatcher<EffectEntity> _matcherAppliedEffect;
    static Entitas.IMatcher<EffectEntity> _matcherAppliedStatus;
    static Entitas.IMatcher<EffectEntity> _matcherApplierPrototypeId;
    static Entitas.IMatcher<EffectEntity> _matcherArtifactLink;
    static Entitas.IMatcher<EffectEntity> _matcherAttackId;
    static Entitas.IMatcher<EffectEntity> _matcherAttackLink;
    static Entitas.IMatcher<EffectEntity> _matcherBuildup;
    static Entitas.IMatcher<EffectEntity> _matcherBuildupMax;
    static Entitas.IMatcher<EffectEntity> _matcherBuildupTickValue;
    static Entitas.IMatcher<EffectEntity> _matcherCategory;
    static Entitas.IMatcher<EffectEntity> _matcherCustomLayerMask;
    static Entitas.IMatcher<EffectEntity> _matcherDamage;
    static Entitas.IMatcher<EffectEntity> _matcherDelay;
    static Entitas.IMatcher<EffectEntity> _matcherDelayDuration;
    static Entitas.IMatcher<EffectEntity> _matcherDelayedAction;
    static Entitas.IMatcher<EffectEntity> _matcherDestructed;
    static Entitas.IMatcher<EffectEntity> _matcherDuration;
    static Entitas.IMatcher<EffectEntity> _matcherEffectId;
    static Entitas.IMatcher<EffectEntity> _matcherEffectLink;
    static Entitas.IMatcher<EffectEntity> _matcherEffectValue;
    static Entitas.IMatcher<EffectEntity> _matcherElement;
    static Entitas.IMatcher<EffectEntity> _matcherEnchantEffect;
    static Entitas.IMatcher<EffectEntity> _matcherFrameDelay;
    static Entitas.IMatcher<EffectEntity> _matcherFullBuildupEffects;
    static Entitas.IMatcher<EffectEntity> _matcherFxColorize;
    static Entitas.IMatcher<EffectEntity> _matcherFxLink;
    static Entitas.IMatcher<EffectEntity> _matcherFxPrefabPath;
    static Entitas.IMatcher<EffectEntity> _matcherHeroWeaponFx;
    static Entitas.IMatcher<EffectEntity> _matcherIconHidden;
    static Entitas.IMatcher<EffectEntity> _matcherIconPath;
    static Entitas.IMatcher<EffectEntity> _matcherInitialBuildup;
    /// <summary>
    /// Each cache field pairs with exactly one property of the same name, and no code in this class
    /// clears a field once it is set.
    /// </summary>
    static Entitas.IMatcher<EffectEntity> _matcherInitiator;
    static Entitas.IMatcher<EffectEntity> _matcherItemId;
    static Entitas.IMatcher<EffectEntity> _matcherKind;
    static Entitas.IMatcher<EffectEntity> _matcherMaxAbsorbed;
    static Entitas.IMatcher<EffectEntity> _matcherNailedPointIgnored;
    static Entitas.IMatcher<EffectEntity> _matcherOnAttackEffect;
    static Entitas.IMatcher<EffectEntity> _matcherOnTargetDiedEffects;
    static Entitas.IMatcher<EffectEntity> _matcherOrigin;
    static Entitas.IMatcher<EffectEntity> _matcherOriginEffectAoe;
    static Entitas.IMatcher<EffectEntity> _matcherParry;
    static Entitas.IMatcher<EffectEntity> _matcherPercentage;
    static Entitas.IMatcher<EffectEntity> _matcherPeriod;
    static Entitas.IMatcher<EffectEntity> _matcherPermanent;
    static Entitas.IMatcher<EffectEntity> _matcherPrerequisitesSatisfied;
    static Entitas.IMatcher<EffectEntity> _matcherProducer;
    static Entitas.IMatcher<EffectEntity> _matcherPromiseHandle;
    static Entitas.IMatcher<EffectEntity> _matcherPrototype;
    static Entitas.IMatcher<EffectEntity> _matcherRemainReadyAfterProcessed;
    static Entitas.IMatcher<EffectEntity> _matcherReversalEffects;
    static Entitas.IMatcher<EffectEntity> _matcherReversalStatusStays;
    static Entitas.IMatcher<EffectEntity> _matcherReversible;
    static Entitas.IMatcher<EffectEntity> _matcherSecondaryValue;
    static Entitas.IMatcher<EffectEntity> _matcherSoundFxPath;
    static Entitas.IMatcher<EffectEntity> _matcherSpawningNewSupressed;
    static Entitas.IMatcher<EffectEntity> _matcherSpellLink;
    static Entitas.IMatcher<EffectEntity> _matcherStaminaCost;
    static Entitas.IMatcher<EffectEntity> _matcherStaminaDrainCoeff;
    static Entitas.IMatcher<EffectEntity> _matcherStatusApplyFailedReason;
    static Entitas.IMatcher<EffectEntity> _matcherStrongAttack;
    static Entitas.IMatcher<EffectEntity> _matcherTarget;
    static Entitas.IMatcher<EffectEntity> _matcherTargeting;
    static Entitas.IMatcher<EffectEntity> _matcherTimeLeft;
    static Entitas.IMatcher<EffectEntity> _matcherTimeSinceLastTick;
    static Entitas.IMatcher<EffectEntity> _matcherUnapplied;
    static Entitas.IMatcher<EffectEntity> _matcherUnappliedEffectId;
    static Entitas.IMatcher<EffectEntity> _matcherValueAmplification;
    static Entitas.IMatcher<EffectEntity> _matcherValueHidden;
    static Entitas.IMatcher<EffectEntity> _matcherVibranceEffect;
    /// <summary>
    /// Last cache field. Because there is no static constructor and no initialisers, loading the
    /// class builds no matcher at all.
    /// </summary>
    static Entitas.IMatcher<EffectEntity> _matcherWorldPosition;

    /// <summary>
    /// Matches entities that hold component 28. An entity holding 28 and 44 passes, while one
    /// holding only 44 does not.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Absorbed
    {
        get
        {
            // The null test is the only guard. The first read allocates the matcher, and every
            // later read goes straight to the return.
            if (_matcherAbsorbed == null)
            {
                // AllOf returns the IAllOfMatcher interface, so the cast to the concrete Matcher
                // class is needed to reach the componentNames field set on the next line.
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(28);
                // Without this assignment the matcher still filters the same entities; only its
                // text form would fall back to numeric indices.
                matcher.componentNames = EffectComponentsLookup.componentNames;
                // The cache is written last, after the names are attached.
                _matcherAbsorbed = matcher;
            }

            // Callers share this single cached instance, so it has to be treated as read-only; a
            // change made through one caller would be seen by all.
            return _matcherAbsorbed;
        }
    }

    /// <summary>
    /// Index 29, one above Absorbed. It is built and cached exactly as Absorbed is, only with a
    /// different single index.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AccompanyingEnchantId
    {
        get
        {
            if (_matcherAccompanyingEnchantId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(29);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAccompanyingEnchantId = matcher;
            }

            return _matcherAccompanyingEnchantId;
        }
    }

    /// <summary>
    /// Matches entities holding component 30. Affect, Affected and AffectedAsInitiator occupy 30,
    /// 31 and 32 in that order.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Affect
    {
        get
        {
            if (_matcherAffect == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(30);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffect = matcher;
            }

            return _matcherAffect;
        }
    }

    /// <summary>
    /// Uses index 10, far from its alphabetical neighbours at 30 to 33, so adjacent properties
    /// cannot be assumed to have adjacent indices.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Affectable
    {
        get
        {
            if (_matcherAffectable == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(10);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffectable = matcher;
            }

            return _matcherAffectable;
        }
    }

    /// <summary>
    /// Index 32 sits one above Affected's 31, even though this property is listed before Affected.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AffectedAsInitiator
    {
        get
        {
            if (_matcherAffectedAsInitiator == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(32);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffectedAsInitiator = matcher;
            }

            return _matcherAffectedAsInitiator;
        }
    }

    /// <summary>
    /// Index 31. An entity that holds 31 but not 32 matches this matcher but not
    /// AffectedAsInitiator.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Affected
    {
        get
        {
            if (_matcherAffected == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(31);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffected = matcher;
            }

            return _matcherAffected;
        }
    }

    /// <summary>
    /// Index 33. The matcher requires only this component and says nothing about whether Target's
    /// component 76 is present.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AffectingWithoutTarget
    {
        get
        {
            if (_matcherAffectingWithoutTarget == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(33);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffectingWithoutTarget = matcher;
            }

            return _matcherAffectingWithoutTarget;
        }
    }

    /// <summary>
    /// Index 11, directly after Affectable's 10, and separate from FxPrefabPath at 17.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AffectionFxPrefabPath
    {
        get
        {
            if (_matcherAffectionFxPrefabPath == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(11);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAffectionFxPrefabPath = matcher;
            }

            return _matcherAffectionFxPrefabPath;
        }
    }

    /// <summary>
    /// Index 35. The Aoe indices run from 34 (Aoe) to 38 (AoeSiblings), but this property and
    /// AoeAffectionLink are listed before Aoe.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AoeAffectionId
    {
        get
        {
            if (_matcherAoeAffectionId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(35);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAoeAffectionId = matcher;
            }

            return _matcherAoeAffectionId;
        }
    }

    /// <summary>
    /// Index 36, one above AoeAffectionId. An entity holding both 35 and 36 satisfies each of the
    /// two matchers independently.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AoeAffectionLink
    {
        get
        {
            if (_matcherAoeAffectionLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(36);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAoeAffectionLink = matcher;
            }

            return _matcherAoeAffectionLink;
        }
    }

    /// <summary>
    /// Index 34, the lowest of the Aoe group. AnyOf(34, 35, 36, 37, 38) from the helpers below
    /// would match an entity holding any member of that group.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Aoe
    {
        get
        {
            if (_matcherAoe == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(34);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAoe = matcher;
            }

            return _matcherAoe;
        }
    }

    /// <summary>
    /// Index 37. The first read builds the matcher, and later reads return the stored one without
    /// touching EffectComponentsLookup again.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AoeSiblingAffections
    {
        get
        {
            if (_matcherAoeSiblingAffections == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(37);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAoeSiblingAffections = matcher;
            }

            return _matcherAoeSiblingAffections;
        }
    }

    /// <summary>
    /// Index 38, the top of the Aoe run that starts at 34.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AoeSiblings
    {
        get
        {
            if (_matcherAoeSiblings == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(38);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAoeSiblings = matcher;
            }

            return _matcherAoeSiblings;
        }
    }

    /// <summary>
    /// Index 39. This and AppliedStatus at 40 are distinct components, so an entity can match
    /// either one alone.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AppliedEffect
    {
        get
        {
            if (_matcherAppliedEffect == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(39);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAppliedEffect = matcher;
            }

            return _matcherAppliedEffect;
        }
    }

    /// <summary>
    /// Index 40. It requires only this component, whether or not StatusApplyFailedReason's index 75
    /// is also present.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AppliedStatus
    {
        get
        {
            if (_matcherAppliedStatus == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(40);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAppliedStatus = matcher;
            }

            return _matcherAppliedStatus;
        }
    }

    /// <summary>
    /// Index 41, unrelated in number to Prototype, which uses 68.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ApplierPrototypeId
    {
        get
        {
            if (_matcherApplierPrototypeId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(41);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherApplierPrototypeId = matcher;
            }

            return _matcherApplierPrototypeId;
        }
    }

    /// <summary>
    /// Index 0, the lowest index in this class. Zero is a valid component index here; the null
    /// check on the field, not the index value, decides whether to build.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ArtifactLink
    {
        get
        {
            if (_matcherArtifactLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(0);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherArtifactLink = matcher;
            }

            return _matcherArtifactLink;
        }
    }

    /// <summary>
    /// Index 42, numerically paired with AttackLink at 43.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AttackId
    {
        get
        {
            if (_matcherAttackId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(42);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAttackId = matcher;
            }

            return _matcherAttackId;
        }
    }

    /// <summary>
    /// Index 43. Holding AttackId's component 42 alone is not enough to match here.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> AttackLink
    {
        get
        {
            if (_matcherAttackLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(43);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherAttackLink = matcher;
            }

            return _matcherAttackLink;
        }
    }

    /// <summary>
    /// Index 44, the first of the consecutive Buildup, BuildupMax and BuildupTickValue indices 44,
    /// 45 and 46.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Buildup
    {
        get
        {
            if (_matcherBuildup == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(44);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherBuildup = matcher;
            }

            return _matcherBuildup;
        }
    }

    /// <summary>
    /// Index 45. AllOf(Buildup, BuildupMax) would require both 44 and 45, whereas this property on
    /// its own requires just 45.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> BuildupMax
    {
        get
        {
            if (_matcherBuildupMax == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(45);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherBuildupMax = matcher;
            }

            return _matcherBuildupMax;
        }
    }

    /// <summary>
    /// Index 46. InitialBuildup and FullBuildupEffects are outside this run, at 56 and 53.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> BuildupTickValue
    {
        get
        {
            if (_matcherBuildupTickValue == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(46);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherBuildupTickValue = matcher;
            }

            return _matcherBuildupTickValue;
        }
    }

    /// <summary>
    /// Index 47. Like every property here it is typed as IMatcher, so callers cannot reach the
    /// concrete Matcher members without casting.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Category
    {
        get
        {
            if (_matcherCategory == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(47);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherCategory = matcher;
            }

            return _matcherCategory;
        }
    }

    /// <summary>
    /// Index 48. Matching tests only whether the component is present, never any value the
    /// component holds.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> CustomLayerMask
    {
        get
        {
            if (_matcherCustomLayerMask == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(48);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherCustomLayerMask = matcher;
            }

            return _matcherCustomLayerMask;
        }
    }

    /// <summary>
    /// Index 12, in the low block next to Destructed at 13 and EnchantEffect at 14.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Damage
    {
        get
        {
            if (_matcherDamage == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(12);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    /// <summary>
    /// Index 1. Delay, DelayDuration, DelayedAction and FrameDelay take indices 1 through 4.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Delay
    {
        get
        {
            if (_matcherDelay == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(1);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDelay = matcher;
            }

            return _matcherDelay;
        }
    }

    /// <summary>
    /// Index 2. An entity holding Delay's 1 but not 2 matches Delay only.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> DelayDuration
    {
        get
        {
            if (_matcherDelayDuration == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(2);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDelayDuration = matcher;
            }

            return _matcherDelayDuration;
        }
    }

    /// <summary>
    /// Index 3, between DelayDuration and FrameDelay.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> DelayedAction
    {
        get
        {
            if (_matcherDelayedAction == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(3);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDelayedAction = matcher;
            }

            return _matcherDelayedAction;
        }
    }

    /// <summary>
    /// Index 13. This matcher only selects entities that hold the component; it does not remove or
    /// destroy anything.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Destructed
    {
        get
        {
            if (_matcherDestructed == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(13);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDestructed = matcher;
            }

            return _matcherDestructed;
        }
    }

    /// <summary>
    /// Index 49. It is independent of TimeLeft (78) and Period (64), so those must be matched
    /// separately or combined through AllOf.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Duration
    {
        get
        {
            if (_matcherDuration == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(49);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherDuration = matcher;
            }

            return _matcherDuration;
        }
    }

    /// <summary>
    /// Index 50, the start of the EffectId, EffectLink and EffectValue run at 50, 51 and 52.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> EffectId
    {
        get
        {
            if (_matcherEffectId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(50);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherEffectId = matcher;
            }

            return _matcherEffectId;
        }
    }

    /// <summary>
    /// Index 51. As with every property, nothing is built until this getter first runs.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> EffectLink
    {
        get
        {
            if (_matcherEffectLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(51);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherEffectLink = matcher;
            }

            return _matcherEffectLink;
        }
    }

    /// <summary>
    /// Index 52. SecondaryValue and ValueAmplification use 73 and 82 and have their own matchers.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> EffectValue
    {
        get
        {
            if (_matcherEffectValue == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(52);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherEffectValue = matcher;
            }

            return _matcherEffectValue;
        }
    }

    /// <summary>
    /// Index 6, one of the low indices, between PromiseHandle (5) and Origin (7).
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Element
    {
        get
        {
            if (_matcherElement == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(6);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherElement = matcher;
            }

            return _matcherElement;
        }
    }

    /// <summary>
    /// Index 14. AccompanyingEnchantId at 29 is a different component and is not matched here.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> EnchantEffect
    {
        get
        {
            if (_matcherEnchantEffect == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(14);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherEnchantEffect = matcher;
            }

            return _matcherEnchantEffect;
        }
    }

    /// <summary>
    /// Index 4, the last of the delay run from 1 to 4.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> FrameDelay
    {
        get
        {
            if (_matcherFrameDelay == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(4);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherFrameDelay = matcher;
            }

            return _matcherFrameDelay;
        }
    }

    /// <summary>
    /// Index 53, directly after EffectValue's 52 rather than near the Buildup run at 44 to 46.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> FullBuildupEffects
    {
        get
        {
            if (_matcherFullBuildupEffects == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(53);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherFullBuildupEffects = matcher;
            }

            return _matcherFullBuildupEffects;
        }
    }

    /// <summary>
    /// Index 15. FxColorize, FxLink, FxPrefabPath and HeroWeaponFx use 15 through 18.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> FxColorize
    {
        get
        {
            if (_matcherFxColorize == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(15);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherFxColorize = matcher;
            }

            return _matcherFxColorize;
        }
    }

    /// <summary>
    /// Index 16. AnyOf(15, 16, 17, 18) would catch entities holding any of these four components.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> FxLink
    {
        get
        {
            if (_matcherFxLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(16);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherFxLink = matcher;
            }

            return _matcherFxLink;
        }
    }

    /// <summary>
    /// Index 17. AffectionFxPrefabPath at 11 is a separate component with its own matcher.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> FxPrefabPath
    {
        get
        {
            if (_matcherFxPrefabPath == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(17);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherFxPrefabPath = matcher;
            }

            return _matcherFxPrefabPath;
        }
    }

    /// <summary>
    /// Index 18, the top of the 15 to 18 run.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> HeroWeaponFx
    {
        get
        {
            if (_matcherHeroWeaponFx == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(18);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherHeroWeaponFx = matcher;
            }

            return _matcherHeroWeaponFx;
        }
    }

    /// <summary>
    /// Index 54, numerically paired with IconPath at 55.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> IconHidden
    {
        get
        {
            if (_matcherIconHidden == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(54);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherIconHidden = matcher;
            }

            return _matcherIconHidden;
        }
    }

    /// <summary>
    /// Index 55. ValueHidden at 27 is unrelated and is not required.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> IconPath
    {
        get
        {
            if (_matcherIconPath == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(55);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherIconPath = matcher;
            }

            return _matcherIconPath;
        }
    }

    /// <summary>
    /// Index 56. Matching requires only this component, not Buildup's 44.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> InitialBuildup
    {
        get
        {
            if (_matcherInitialBuildup == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(56);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherInitialBuildup = matcher;
            }

            return _matcherInitialBuildup;
        }
    }

    /// <summary>
    /// Index 57. AffectedAsInitiator uses 32 and is not implied by this matcher.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Initiator
    {
        get
        {
            if (_matcherInitiator == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(57);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherInitiator = matcher;
            }

            return _matcherInitiator;
        }
    }

    /// <summary>
    /// Index 26, just above WorldPosition's 25.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ItemId
    {
        get
        {
            if (_matcherItemId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(26);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherItemId = matcher;
            }

            return _matcherItemId;
        }
    }

    /// <summary>
    /// Index 58. As with Category, only the component's presence is tested.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Kind
    {
        get
        {
            if (_matcherKind == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(58);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherKind = matcher;
            }

            return _matcherKind;
        }
    }

    /// <summary>
    /// Index 59. Absorbed at 28 is matched separately, so AllOf(Absorbed, MaxAbsorbed) is needed to
    /// demand both.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> MaxAbsorbed
    {
        get
        {
            if (_matcherMaxAbsorbed == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(59);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherMaxAbsorbed = matcher;
            }

            return _matcherMaxAbsorbed;
        }
    }

    /// <summary>
    /// Index 19, directly after HeroWeaponFx's 18 and before SoundFxPath's 20.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> NailedPointIgnored
    {
        get
        {
            if (_matcherNailedPointIgnored == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(19);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherNailedPointIgnored = matcher;
            }

            return _matcherNailedPointIgnored;
        }
    }

    /// <summary>
    /// Index 60, adjacent to OnTargetDiedEffects at 61.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> OnAttackEffect
    {
        get
        {
            if (_matcherOnAttackEffect == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(60);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherOnAttackEffect = matcher;
            }

            return _matcherOnAttackEffect;
        }
    }

    /// <summary>
    /// Index 61. The property name is plural, but the matcher still tests a single component index.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> OnTargetDiedEffects
    {
        get
        {
            if (_matcherOnTargetDiedEffects == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(61);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherOnTargetDiedEffects = matcher;
            }

            return _matcherOnTargetDiedEffects;
        }
    }

    /// <summary>
    /// Index 7. OriginEffectAoe at 62 is a separate component.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Origin
    {
        get
        {
            if (_matcherOrigin == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(7);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherOrigin = matcher;
            }

            return _matcherOrigin;
        }
    }

    /// <summary>
    /// Index 62, outside the Aoe run of 34 to 38, so an AnyOf over that run would not include it.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> OriginEffectAoe
    {
        get
        {
            if (_matcherOriginEffectAoe == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(62);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherOriginEffectAoe = matcher;
            }

            return _matcherOriginEffectAoe;
        }
    }

    /// <summary>
    /// Index 9, just after StrongAttack's 8 and before Affectable's 10.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Parry
    {
        get
        {
            if (_matcherParry == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(9);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherParry = matcher;
            }

            return _matcherParry;
        }
    }

    /// <summary>
    /// Index 63. Indices 63 to 69 go to Percentage, Period, Permanent, PrerequisitesSatisfied,
    /// Producer, Prototype and RemainReadyAfterProcessed. PromiseHandle, which is listed among
    /// them, uses 5.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Percentage
    {
        get
        {
            if (_matcherPercentage == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(63);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPercentage = matcher;
            }

            return _matcherPercentage;
        }
    }

    /// <summary>
    /// Index 64. An entity holding Period's component but not Duration's 49 still matches.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Period
    {
        get
        {
            if (_matcherPeriod == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(64);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPeriod = matcher;
            }

            return _matcherPeriod;
        }
    }

    /// <summary>
    /// Index 65. It does not exclude entities that also hold Duration (49) or TimeLeft (78); these
    /// single-index matchers express no exclusions.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Permanent
    {
        get
        {
            if (_matcherPermanent == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(65);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPermanent = matcher;
            }

            return _matcherPermanent;
        }
    }

    /// <summary>
    /// Index 66. The matcher only reports whether the component is present.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> PrerequisitesSatisfied
    {
        get
        {
            if (_matcherPrerequisitesSatisfied == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(66);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPrerequisitesSatisfied = matcher;
            }

            return _matcherPrerequisitesSatisfied;
        }
    }

    /// <summary>
    /// Index 67, cached in _matcherProducer after the first read.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Producer
    {
        get
        {
            if (_matcherProducer == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(67);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherProducer = matcher;
            }

            return _matcherProducer;
        }
    }

    /// <summary>
    /// Index 5. It is listed between Producer and Prototype by name but numbered among the low
    /// indices, next to Element's 6.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> PromiseHandle
    {
        get
        {
            if (_matcherPromiseHandle == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(5);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPromiseHandle = matcher;
            }

            return _matcherPromiseHandle;
        }
    }

    /// <summary>
    /// Index 68, distinct from ApplierPrototypeId's 41.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Prototype
    {
        get
        {
            if (_matcherPrototype == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(68);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherPrototype = matcher;
            }

            return _matcherPrototype;
        }
    }

    /// <summary>
    /// Index 69, closing the 63 to 69 run.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> RemainReadyAfterProcessed
    {
        get
        {
            if (_matcherRemainReadyAfterProcessed == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(69);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherRemainReadyAfterProcessed = matcher;
            }

            return _matcherRemainReadyAfterProcessed;
        }
    }

    /// <summary>
    /// Index 70. ReversalEffects, ReversalStatusStays and Reversible take 70, 71 and 72.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ReversalEffects
    {
        get
        {
            if (_matcherReversalEffects == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(70);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherReversalEffects = matcher;
            }

            return _matcherReversalEffects;
        }
    }

    /// <summary>
    /// Index 71. An entity holding only 70 does not match here.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ReversalStatusStays
    {
        get
        {
            if (_matcherReversalStatusStays == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(71);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherReversalStatusStays = matcher;
            }

            return _matcherReversalStatusStays;
        }
    }

    /// <summary>
    /// Index 72, the last of the reversal run.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Reversible
    {
        get
        {
            if (_matcherReversible == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(72);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherReversible = matcher;
            }

            return _matcherReversible;
        }
    }

    /// <summary>
    /// Index 73. EffectValue at 52 is a different component.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> SecondaryValue
    {
        get
        {
            if (_matcherSecondaryValue == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(73);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherSecondaryValue = matcher;
            }

            return _matcherSecondaryValue;
        }
    }

    /// <summary>
    /// Index 20. Despite the similar name, it is not part of the Fx run at 15 to 18.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> SoundFxPath
    {
        get
        {
            if (_matcherSoundFxPath == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(20);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherSoundFxPath = matcher;
            }

            return _matcherSoundFxPath;
        }
    }

    /// <summary>
    /// Index 74, between SecondaryValue's 73 and StatusApplyFailedReason's 75.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> SpawningNewSupressed
    {
        get
        {
            if (_matcherSpawningNewSupressed == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(74);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherSpawningNewSupressed = matcher;
            }

            return _matcherSpawningNewSupressed;
        }
    }

    /// <summary>
    /// Index 21. SpellLink, StaminaCost and StaminaDrainCoeff use 21, 22 and 23.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> SpellLink
    {
        get
        {
            if (_matcherSpellLink == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(21);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherSpellLink = matcher;
            }

            return _matcherSpellLink;
        }
    }

    /// <summary>
    /// Index 22. It does not imply StaminaDrainCoeff's 23.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> StaminaCost
    {
        get
        {
            if (_matcherStaminaCost == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(22);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherStaminaCost = matcher;
            }

            return _matcherStaminaCost;
        }
    }

    /// <summary>
    /// Index 23, directly below VibranceEffect's 24.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> StaminaDrainCoeff
    {
        get
        {
            if (_matcherStaminaDrainCoeff == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(23);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherStaminaDrainCoeff = matcher;
            }

            return _matcherStaminaDrainCoeff;
        }
    }

    /// <summary>
    /// Index 75. An entity holding both 40 and 75 matches this matcher and AppliedStatus alike.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> StatusApplyFailedReason
    {
        get
        {
            if (_matcherStatusApplyFailedReason == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(75);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherStatusApplyFailedReason = matcher;
            }

            return _matcherStatusApplyFailedReason;
        }
    }

    /// <summary>
    /// Index 8. AttackId and AttackLink at 42 and 43 are separate components and are not required.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> StrongAttack
    {
        get
        {
            if (_matcherStrongAttack == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(8);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherStrongAttack = matcher;
            }

            return _matcherStrongAttack;
        }
    }

    /// <summary>
    /// Index 76. Target and Targeting (77) are separate components, so holding one does not satisfy
    /// the other's matcher.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Target
    {
        get
        {
            if (_matcherTarget == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(76);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherTarget = matcher;
            }

            return _matcherTarget;
        }
    }

    /// <summary>
    /// Index 77, one above Target.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Targeting
    {
        get
        {
            if (_matcherTargeting == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(77);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherTargeting = matcher;
            }

            return _matcherTargeting;
        }
    }

    /// <summary>
    /// Index 78, paired with TimeSinceLastTick at 79.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> TimeLeft
    {
        get
        {
            if (_matcherTimeLeft == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(78);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherTimeLeft = matcher;
            }

            return _matcherTimeLeft;
        }
    }

    /// <summary>
    /// Index 79. It requires only this component, not Period's 64.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> TimeSinceLastTick
    {
        get
        {
            if (_matcherTimeSinceLastTick == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(79);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherTimeSinceLastTick = matcher;
            }

            return _matcherTimeSinceLastTick;
        }
    }

    /// <summary>
    /// Index 80. UnappliedEffectId at 81 is a separate component.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> Unapplied
    {
        get
        {
            if (_matcherUnapplied == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(80);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherUnapplied = matcher;
            }

            return _matcherUnapplied;
        }
    }

    /// <summary>
    /// Index 81, the second-highest index in the class.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> UnappliedEffectId
    {
        get
        {
            if (_matcherUnappliedEffectId == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(81);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherUnappliedEffectId = matcher;
            }

            return _matcherUnappliedEffectId;
        }
    }

    /// <summary>
    /// Index 82, the highest index used by any property here.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ValueAmplification
    {
        get
        {
            if (_matcherValueAmplification == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(82);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherValueAmplification = matcher;
            }

            return _matcherValueAmplification;
        }
    }

    /// <summary>
    /// Index 27, just below Absorbed's 28.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> ValueHidden
    {
        get
        {
            if (_matcherValueHidden == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(27);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherValueHidden = matcher;
            }

            return _matcherValueHidden;
        }
    }

    /// <summary>
    /// Index 24, between StaminaDrainCoeff's 23 and WorldPosition's 25.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> VibranceEffect
    {
        get
        {
            if (_matcherVibranceEffect == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(24);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherVibranceEffect = matcher;
            }

            return _matcherVibranceEffect;
        }
    }

    /// <summary>
    /// Index 25. It is the last property by name but neither the lowest nor the highest index.
    /// </summary>
    public static Entitas.IMatcher<EffectEntity> WorldPosition
    {
        get
        {
            if (_matcherWorldPosition == null)
            {
                var matcher = (Entitas.Matcher<EffectEntity>)Entitas.Matcher<EffectEntity>.AllOf(25);
                matcher.componentNames = EffectComponentsLookup.componentNames;
                _matcherWorldPosition = matcher;
            }

            // Same caching rule as every getter above: after the first read this field is never
            // null again.
            return _matcherWorldPosition;
        }
    }

    /// <summary>
    /// Builds an all-of matcher from raw component indices; for example, AllOf(28, 44) matches only
    /// entities holding both. Unlike the properties, nothing here caches the result or attaches
    /// component names.
    /// </summary>
    public static Entitas.IAllOfMatcher<EffectEntity> AllOf(params int[] indices)
    {
        return Entitas.Matcher<EffectEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers into one all-of matcher. For example, AllOf(Buildup, BuildupMax)
    /// requires components 44 and 45 together.
    /// </summary>
    public static Entitas.IAllOfMatcher<EffectEntity> AllOf(params Entitas.IMatcher<EffectEntity>[] matchers)
    {
        return Entitas.Matcher<EffectEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of form over raw indices. For example, AnyOf(1, 4) accepts an entity holding 1, 4 or
    /// both, and rejects one holding neither.
    /// </summary>
    public static Entitas.IAnyOfMatcher<EffectEntity> AnyOf(params int[] indices)
    {
        return Entitas.Matcher<EffectEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of form over existing matchers. For example, AnyOf(Target, Targeting) accepts entities
    /// holding 76 or 77; as with the other helpers, nothing is cached or named here.
    /// </summary>
    public static Entitas.IAnyOfMatcher<EffectEntity> AnyOf(params Entitas.IMatcher<EffectEntity>[] matchers)
    {
        return Entitas.Matcher<EffectEntity>.AnyOf(matchers);
    }
}
