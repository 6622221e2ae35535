/*
 * Supplies cached Entitas matchers for GameEntity: one static read-only property per component
 * index in GameComponentsLookup, plus thin wrappers over Matcher<GameEntity>.AllOf and AnyOf. Each
 * property checks its own private static field. On the first read that finds the field null, it
 * builds an all-of matcher over that single index, attaches the shared componentNames table,
 * stores it, and returns the stored instance from then on. After that first read, callers receive
 * one shared object, and later reads allocate nothing. The one-index matchers are meant to be
 * combined through the AllOf and AnyOf overloads that take matchers, while the int overloads build
 * matchers straight from raw indices and attach no name table.
 */
using Entitas;

/// <summary>
/// Holds no instance data; every member is static, so the class serves only as a grouping of
/// matcher accessors and factory helpers.
/// </summary>
public sealed class GameMatcher
    {
        /// <summary>
        /// Each of these backing fields stays null until its property is first read and then holds
        /// that property's matcher. No member of the class writes null back, so a built matcher
        /// lives as long as the static field does. Each property reads and writes only its own
        /// field, so their declaration order has no effect.
        /// </summary>
        private static IMatcher<GameEntity> _matcherAchievementFulfilled;
        private static IMatcher<GameEntity> _matcherAchievementParameterToAdd;
        private static IMatcher<GameEntity> _matcherAchievementType;
        private static IMatcher<GameEntity> _matcherAchievementUpdateRequest;
        private static IMatcher<GameEntity> _matcherAchievementValueToAdd;
        private static IMatcher<GameEntity> _matcherActive;
        private static IMatcher<GameEntity> _matcherActiveElement;
        private static IMatcher<GameEntity> _matcherActiveSacrificeTarget;
        private static IMatcher<GameEntity> _matcherAffectable;
        private static IMatcher<GameEntity> _matcherAffectableId;
        private static IMatcher<GameEntity> _matcherAffectableLink;
        private static IMatcher<GameEntity> _matcherAffectionFxPrefabPath;
        private static IMatcher<GameEntity> _matcherAliveUntilEffectUnapplied;
        private static IMatcher<GameEntity> _matcherAllyPosition;
        private static IMatcher<GameEntity> _matcherAppearance;
        private static IMatcher<GameEntity> _matcherAscendingItem;
        private static IMatcher<GameEntity> _matcherAttackBlocked;
        private static IMatcher<GameEntity> _matcherAttackProjectile;
        private static IMatcher<GameEntity> _matcherAttackProjectileGuaranteed;
        private static IMatcher<GameEntity> _matcherAttackSpritesPath;
        private static IMatcher<GameEntity> _matcherBlowUpIfLethal;
        private static IMatcher<GameEntity> _matcherBossAdd;
        private static IMatcher<GameEntity> _matcherBoss;
        private static IMatcher<GameEntity> _matcherBossDependant;
        private static IMatcher<GameEntity> _matcherBuildupBar;
        private static IMatcher<GameEntity> _matcherBuildupDisplay;
        private static IMatcher<GameEntity> _matcherCameraShake;
        private static IMatcher<GameEntity> _matcherCast;
        private static IMatcher<GameEntity> _matcherCastDuration;
        private static IMatcher<GameEntity> _matcherCastIndex;
        private static IMatcher<GameEntity> _matcherCastLeft;
        private static IMatcher<GameEntity> _matcherCasting;
        private static IMatcher<GameEntity> _matcherChoices;
        private static IMatcher<GameEntity> _matcherCleaningBossUp;
        private static IMatcher<GameEntity> _matcherCombatCursorHidden;
        private static IMatcher<GameEntity> _matcherConductor;
        private static IMatcher<GameEntity> _matcherConductorEvent;
        private static IMatcher<GameEntity> _matcherContacts;
        private static IMatcher<GameEntity> _matcherCooldown;
        private static IMatcher<GameEntity> _matcherCooldownDuration;
        private static IMatcher<GameEntity> _matcherCooldownLeft;
        private static IMatcher<GameEntity> _matcherCooldownUp;
        private static IMatcher<GameEntity> _matcherCursor;
        private static IMatcher<GameEntity> _matcherDamageAfterReductions;
        private static IMatcher<GameEntity> _matcherDamage;
        private static IMatcher<GameEntity> _matcherDamageDealt;
        private static IMatcher<GameEntity> _matcherDamageGuaranteed;
        private static IMatcher<GameEntity> _matcherDefencePivotScreenPosition;
        private static IMatcher<GameEntity> _matcherDefencePivotTransform;
        private static IMatcher<GameEntity> _matcherDefendingFromTarget;
        private static IMatcher<GameEntity> _matcherDelay;
        private static IMatcher<GameEntity> _matcherDelayDuration;
        private static IMatcher<GameEntity> _matcherDelayedAction;
        private static IMatcher<GameEntity> _matcherDestroyTimer;
        private static IMatcher<GameEntity> _matcherDestructed;
        private static IMatcher<GameEntity> _matcherDirectedAttackArray;
        private static IMatcher<GameEntity> _matcherDirectedAttackId;
        private static IMatcher<GameEntity> _matcherDirectedAttackPrefab;
        private static IMatcher<GameEntity> _matcherDirectedAttackSetup;
        private static IMatcher<GameEntity> _matcherDirectedAttackStart;
        private static IMatcher<GameEntity> _matcherDisabledForRiposte;
        private static IMatcher<GameEntity> _matcherDisappeared;
        private static IMatcher<GameEntity> _matcherDodgeSpell;
        private static IMatcher<GameEntity> _matcherDodgeSpellUsed;
        private static IMatcher<GameEntity> _matcherDrainedLife;
        private static IMatcher<GameEntity> _matcherEffectImmune;
        private static IMatcher<GameEntity> _matcherEffectLink;
        private static IMatcher<GameEntity> _matcherEffectPrototype;
        private static IMatcher<GameEntity> _matcherEffects;
        private static IMatcher<GameEntity> _matcherElectric;
        private static IMatcher<GameEntity> _matcherElectricTwinsBoss;
        private static IMatcher<GameEntity> _matcherElement;
        private static IMatcher<GameEntity> _matcherElementSpiderBoss;
        private static IMatcher<GameEntity> _matcherEndCasting;
        private static IMatcher<GameEntity> _matcherEnemyPack;
        private static IMatcher<GameEntity> _matcherEnteredFifthPhase;
        private static IMatcher<GameEntity> _matcherEnteredFirstPhase;
        private static IMatcher<GameEntity> _matcherEnteredFourthPhase;
        private static IMatcher<GameEntity> _matcherEnteredSecondPhase;
        private static IMatcher<GameEntity> _matcherEnteredThirdPhase;
        private static IMatcher<GameEntity> _matcherEntityLink;
        private static IMatcher<GameEntity> _matcherExchangingDelays;
        private static IMatcher<GameEntity> _matcherFailedLastHits;
        private static IMatcher<GameEntity> _matcherFifthPhaseHpCondition;
        private static IMatcher<GameEntity> _matcherFinishDefenceMode;
        private static IMatcher<GameEntity> _matcherFirstHeroBoss;
        private static IMatcher<GameEntity> _matcherFollowingPlayer;
        private static IMatcher<GameEntity> _matcherFollowingZone;
        private static IMatcher<GameEntity> _matcherFourthPhaseHpCondition;
        private static IMatcher<GameEntity> _matcherFrameDelay;
        private static IMatcher<GameEntity> _matcherFrontOrder;
        private static IMatcher<GameEntity> _matcherFrontOrderable;
        private static IMatcher<GameEntity> _matcherFullscreenDeathFx;
        private static IMatcher<GameEntity> _matcherFxChromaticAberration;
        private static IMatcher<GameEntity> _matcherFxColorize;
        private static IMatcher<GameEntity> _matcherFxId;
        private static IMatcher<GameEntity> _matcherFxPrefabPath;
        private static IMatcher<GameEntity> _matcherFxRipple;
        private static IMatcher<GameEntity> _matcherGameActiveElementListener;
        private static IMatcher<GameEntity> _matcherGameMonster;
        private static IMatcher<GameEntity> _matcherGameObj;
        private static IMatcher<GameEntity> _matcherGuaranteedEffects;
        private static IMatcher<GameEntity> _matcherHeatStep;
        private static IMatcher<GameEntity> _matcherHero;
        private static IMatcher<GameEntity> _matcherHeroWeaponFx;
        private static IMatcher<GameEntity> _matcherHitCatcher;
        private static IMatcher<GameEntity> _matcherHitDetector;
        private static IMatcher<GameEntity> _matcherId;
        private static IMatcher<GameEntity> _matcherImmunityIgnored;
        private static IMatcher<GameEntity> _matcherImpactSetup;
        private static IMatcher<GameEntity> _matcherInstantiatingPosition;
        private static IMatcher<GameEntity> _matcherInterrupted;
        private static IMatcher<GameEntity> _matcherKilled;
        private static IMatcher<GameEntity> _matcherKnowledge;
        private static IMatcher<GameEntity> _matcherLastDamageSource;
        private static IMatcher<GameEntity> _matcherLastHeatAddedTime;
        private static IMatcher<GameEntity> _matcherLastShuffledPosition;
        private static IMatcher<GameEntity> _matcherLightShake;
        private static IMatcher<GameEntity> _matcherLocalPosition;
        private static IMatcher<GameEntity> _matcherLockTarget;
        private static IMatcher<GameEntity> _matcherLockTargetMark;
        private static IMatcher<GameEntity> _matcherLockTargetParent;
        private static IMatcher<GameEntity> _matcherLockTargets;
        private static IMatcher<GameEntity> _matcherLockedOnTarget;
        private static IMatcher<GameEntity> _matcherLongZoomLightShake;
        private static IMatcher<GameEntity> _matcherMagicianBoss;
        private static IMatcher<GameEntity> _matcherMasterOfTheMillBoss;
        private static IMatcher<GameEntity> _matcherMasterRaven;
        private static IMatcher<GameEntity> _matcherMaterial;
        private static IMatcher<GameEntity> _matcherMaxRage;
        private static IMatcher<GameEntity> _matcherMaxReached;
        private static IMatcher<GameEntity> _matcherMidgetBoss;
        private static IMatcher<GameEntity> _matcherMousePosition;
        private static IMatcher<GameEntity> _matcherMoveCompleted;
        private static IMatcher<GameEntity> _matcherMutedSounds;
        private static IMatcher<GameEntity> _matcherNailedPointIgnored;
        private static IMatcher<GameEntity> _matcherNeutralized;
        private static IMatcher<GameEntity> _matcherNowFighting;
        private static IMatcher<GameEntity> _matcherOffset;
        private static IMatcher<GameEntity> _matcherOpenerPlayed;
        private static IMatcher<GameEntity> _matcherOrigin;
        private static IMatcher<GameEntity> _matcherOverheatBar;
        private static IMatcher<GameEntity> _matcherOverheatLevel;
        private static IMatcher<GameEntity> _matcherOverheatMax;
        private static IMatcher<GameEntity> _matcherOverheatWatcher;
        private static IMatcher<GameEntity> _matcherPaperDragonBoss;
        private static IMatcher<GameEntity> _matcherPaperDragonEye;
        private static IMatcher<GameEntity> _matcherPaperDragonWound;
        private static IMatcher<GameEntity> _matcherParryAttributes;
        private static IMatcher<GameEntity> _matcherParryHintActive;
        private static IMatcher<GameEntity> _matcherParrySpamFactor;
        private static IMatcher<GameEntity> _matcherParryTarget;
        private static IMatcher<GameEntity> _matcherParryWindow;
        private static IMatcher<GameEntity> _matcherParrying;
        private static IMatcher<GameEntity> _matcherPaused;
        private static IMatcher<GameEntity> _matcherPerformedAbility;
        private static IMatcher<GameEntity> _matcherPerformedAttack;
        private static IMatcher<GameEntity> _matcherPerformedCastPoint;
        private static IMatcher<GameEntity> _matcherPerformedSacrificialAttack;
        private static IMatcher<GameEntity> _matcherPeriod;
        private static IMatcher<GameEntity> _matcherPhase;
        private static IMatcher<GameEntity> _matcherPhaseHpConditions;
        private static IMatcher<GameEntity> _matcherPivotScreenPosition;
        private static IMatcher<GameEntity> _matcherPivotTransform;
        private static IMatcher<GameEntity> _matcherPlacedLastHit;
        private static IMatcher<GameEntity> _matcherPlayerRespawnRequest;
        private static IMatcher<GameEntity> _matcherPregeneratedDirectedAttackId;
        private static IMatcher<GameEntity> _matcherProducer;
        private static IMatcher<GameEntity> _matcherProjectile;
        private static IMatcher<GameEntity> _matcherPromiseHandle;
        private static IMatcher<GameEntity> _matcherPure;
        private static IMatcher<GameEntity> _matcherQuestMark;
        private static IMatcher<GameEntity> _matcherRadius;
        private static IMatcher<GameEntity> _matcherRageBar;
        private static IMatcher<GameEntity> _matcherRage;
        private static IMatcher<GameEntity> _matcherReached;
        private static IMatcher<GameEntity> _matcherReadyForRiposteDamage;
        private static IMatcher<GameEntity> _matcherReadyToVisualize;
        private static IMatcher<GameEntity> _matcherReplenishingHp;
        private static IMatcher<GameEntity> _matcherReplenishingStamina;
        private static IMatcher<GameEntity> _matcherRipostable;
        private static IMatcher<GameEntity> _matcherRubberDefenceMode;
        private static IMatcher<GameEntity> _matcherRubberMode;
        private static IMatcher<GameEntity> _matcherSacrificeCount;
        private static IMatcher<GameEntity> _matcherScreenBorderFx;
        private static IMatcher<GameEntity> _matcherSecondPhaseHpCondition;
        private static IMatcher<GameEntity> _matcherSelfFreezeCount;
        private static IMatcher<GameEntity> _matcherShowStaminaBar;
        private static IMatcher<GameEntity> _matcherShuffleRoundsStack;
        private static IMatcher<GameEntity> _matcherSilenced;
        private static IMatcher<GameEntity> _matcherSoundFxPath;
        private static IMatcher<GameEntity> _matcherSpawnOnDeathPlayed;
        private static IMatcher<GameEntity> _matcherSpell;
        private static IMatcher<GameEntity> _matcherSpellId;
        private static IMatcher<GameEntity> _matcherSpellLink;
        private static IMatcher<GameEntity> _matcherStaggered;
        private static IMatcher<GameEntity> _matcherStaminaBar;
        private static IMatcher<GameEntity> _matcherStartCasting;
        private static IMatcher<GameEntity> _matcherStartDefenceMode;
        private static IMatcher<GameEntity> _matcherStartParryRequest;
        private static IMatcher<GameEntity> _matcherStartShuffle;
        private static IMatcher<GameEntity> _matcherStartingPosition;
        private static IMatcher<GameEntity> _matcherStartingSacrificialAttack;
        private static IMatcher<GameEntity> _matcherStatusDisplay;
        private static IMatcher<GameEntity> _matcherStopped;
        private static IMatcher<GameEntity> _matcherStrongAttack;
        private static IMatcher<GameEntity> _matcherStrongShake;
        private static IMatcher<GameEntity> _matcherStunned;
        private static IMatcher<GameEntity> _matcherSucceeded;
        private static IMatcher<GameEntity> _matcherSummon;
        private static IMatcher<GameEntity> _matcherSuperStrongShake;
        private static IMatcher<GameEntity> _matcherSwitchTargetsLeft;
        private static IMatcher<GameEntity> _matcherSwitchTargetsRight;
        private static IMatcher<GameEntity> _matcherTargetAllyPositions;
        private static IMatcher<GameEntity> _matcherTarget;
        private static IMatcher<GameEntity> _matcherThirdPhaseHpCondition;
        private static IMatcher<GameEntity> _matcherTimeSinceLastTick;
        private static IMatcher<GameEntity> _matcherTormentressBoss;
        private static IMatcher<GameEntity> _matcherToughDamageModifier;
        private static IMatcher<GameEntity> _matcherToughness;
        private static IMatcher<GameEntity> _matcherTransform;
        private static IMatcher<GameEntity> _matcherTransformed;
        private static IMatcher<GameEntity> _matcherTransforming;
        private static IMatcher<GameEntity> _matcherTransfusingHealth;
        private static IMatcher<GameEntity> _matcherTransfusionCapHpPercents;
        private static IMatcher<GameEntity> _matcherTutorialDummy;
        private static IMatcher<GameEntity> _matcherTutorialTipsLanguageRefresh;
        private static IMatcher<GameEntity> _matcherUnderFireBurst;
        private static IMatcher<GameEntity> _matcherUnderIceBurst;
        private static IMatcher<GameEntity> _matcherUnderPoisonBurst;
        private static IMatcher<GameEntity> _matcherUnlockTargets;
        private static IMatcher<GameEntity> _matcherUnskippable;
        private static IMatcher<GameEntity> _matcherValueHidden;
        private static IMatcher<GameEntity> _matcherVesselRaven;
        private static IMatcher<GameEntity> _matcherVibranceSpell;
        private static IMatcher<GameEntity> _matcherWaitingSetup;
        private static IMatcher<GameEntity> _matcherWatchingSkillId;
        private static IMatcher<GameEntity> _matcherWorldPosition;

        /// <summary>
        /// Selects entities holding the AchievementFulfilled component. The lazy build traced in
        /// the lines below is the same in every property of the class; only the backing field and
        /// the lookup index change from one property to the next.
        /// </summary>
        public static IMatcher<GameEntity> AchievementFulfilled
        {
            get
            {
                // A null field means no matcher has been built yet. After the assignment below it
                // holds a reference that nothing here clears, so later reads skip the block and go
                // straight to the return.
                if (_matcherAchievementFulfilled == null)
                {
                    // AllOf is typed to return an interface that does not expose componentNames,
                    // so the result is cast to the concrete Matcher<GameEntity> class to reach
                    // that field. The cast holds because the factory itself is the
                    // Matcher<GameEntity> class.
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AchievementFulfilled);
                    // Attaches the shared table that maps lookup indices to component names, so
                    // the matcher can report its index by name rather than as a bare number, for
                    // example when it is turned into text while debugging.
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    // The field is written only after the name table is attached, so the cached
                    // instance is never stored without it.
                    _matcherAchievementFulfilled = matcher;
                }

                // Returns the cached reference, so two reads of this property give the same object
                // and compare equal by reference.
                return _matcherAchievementFulfilled;
            }
        }

        /// <summary>
        /// Selects by presence of AchievementParameterToAdd alone. Matchers test only whether a
        /// component exists on an entity, not what data it holds, so any filtering on the
        /// component's contents is left to the code that reads the matched entities.
        /// </summary>
        public static IMatcher<GameEntity> AchievementParameterToAdd
        {
            get
            {
                if (_matcherAchievementParameterToAdd == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AchievementParameterToAdd);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAchievementParameterToAdd = matcher;
                }

                return _matcherAchievementParameterToAdd;
            }
        }

        /// <summary>
        /// Cached one-index matcher over GameComponentsLookup.AchievementType. An entity that also
        /// carries many other components still matches, because an all-of matcher only demands that
        /// its listed indices be present and excludes nothing.
        /// </summary>
        public static IMatcher<GameEntity> AchievementType
        {
            get
            {
                if (_matcherAchievementType == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AchievementType);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAchievementType = matcher;
                }

                return _matcherAchievementType;
            }
        }

        /// <summary>
        /// Shared matcher for AchievementUpdateRequest. Each Achievement-prefixed property tests
        /// its own index, so holding this component does not make an entity match
        /// AchievementFulfilled, AchievementType or the others, and the reverse holds as well.
        /// </summary>
        public static IMatcher<GameEntity> AchievementUpdateRequest
        {
            get
            {
                if (_matcherAchievementUpdateRequest == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AchievementUpdateRequest);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAchievementUpdateRequest = matcher;
                }

                return _matcherAchievementUpdateRequest;
            }
        }

        /// <summary>
        /// Matcher over the AchievementValueToAdd index. To require it together with
        /// AchievementType, pass both properties to AllOf(params IMatcher&lt;GameEntity&gt;[]),
        /// which builds a new two-index matcher and leaves this cached instance unchanged.
        /// </summary>
        public static IMatcher<GameEntity> AchievementValueToAdd
        {
            get
            {
                if (_matcherAchievementValueToAdd == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AchievementValueToAdd);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAchievementValueToAdd = matcher;
                }

                return _matcherAchievementValueToAdd;
            }
        }

        /// <summary>
        /// One-index matcher for the Active component, held in _matcherActive. ActiveElement,
        /// ActiveSacrificeTarget and ParryHintActive use different lookup indices, so this matcher
        /// does not pick up entities that hold only one of those.
        /// </summary>
        public static IMatcher<GameEntity> Active
        {
            get
            {
                if (_matcherActive == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Active);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherActive = matcher;
                }

                return _matcherActive;
            }
        }

        /// <summary>
        /// Matches entities holding ActiveElement. The matcher is built from
        /// GameComponentsLookup.ActiveElement on the first read that finds _matcherActiveElement
        /// null, and is then returned from that field on later reads.
        /// </summary>
        public static IMatcher<GameEntity> ActiveElement
        {
            get
            {
                if (_matcherActiveElement == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveElement);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherActiveElement = matcher;
                }

                return _matcherActiveElement;
            }
        }

        /// <summary>
        /// Selects entities holding ActiveSacrificeTarget. The property is typed as
        /// IMatcher&lt;GameEntity&gt;, which hides the chaining methods of the underlying all-of
        /// matcher, so callers cannot extend this shared instance without a cast.
        /// </summary>
        public static IMatcher<GameEntity> ActiveSacrificeTarget
        {
            get
            {
                if (_matcherActiveSacrificeTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ActiveSacrificeTarget);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherActiveSacrificeTarget = matcher;
                }

                return _matcherActiveSacrificeTarget;
            }
        }

        /// <summary>
        /// Matcher over the Affectable index alone. AffectableId and AffectableLink, just below,
        /// are distinct indices with their own cached matchers, so none of the three stands in for
        /// another.
        /// </summary>
        public static IMatcher<GameEntity> Affectable
        {
            get
            {
                if (_matcherAffectable == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Affectable);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAffectable = matcher;
                }

                return _matcherAffectable;
            }
        }

        /// <summary>
        /// Shared matcher for AffectableId. Two reads return the identical object, so code that
        /// compares results of this property by reference sees them as the same.
        /// </summary>
        public static IMatcher<GameEntity> AffectableId
        {
            get
            {
                if (_matcherAffectableId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AffectableId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAffectableId = matcher;
                }

                return _matcherAffectableId;
            }
        }

        /// <summary>
        /// Selects entities holding AffectableLink. The name table attached on the first build lets
        /// the matcher report this index by its component name rather than as a number.
        /// </summary>
        public static IMatcher<GameEntity> AffectableLink
        {
            get
            {
                if (_matcherAffectableLink == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AffectableLink);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAffectableLink = matcher;
                }

                return _matcherAffectableLink;
            }
        }

        /// <summary>
        /// Matcher for AffectionFxPrefabPath. FxPrefabPath is a different lookup index with its own
        /// property, so neither matcher picks up entities that carry only the other component.
        /// </summary>
        public static IMatcher<GameEntity> AffectionFxPrefabPath
        {
            get
            {
                if (_matcherAffectionFxPrefabPath == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AffectionFxPrefabPath);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAffectionFxPrefabPath = matcher;
                }

                return _matcherAffectionFxPrefabPath;
            }
        }

        /// <summary>
        /// Cached matcher for AliveUntilEffectUnapplied. It is built on the first access and then
        /// returned as that same instance for as long as the backing field holds it.
        /// </summary>
        public static IMatcher<GameEntity> AliveUntilEffectUnapplied
        {
            get
            {
                if (_matcherAliveUntilEffectUnapplied == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AliveUntilEffectUnapplied);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAliveUntilEffectUnapplied = matcher;
                }

                return _matcherAliveUntilEffectUnapplied;
            }
        }

        /// <summary>
        /// Matches presence of AllyPosition. TargetAllyPositions is a separate index, so requiring
        /// both takes a combined matcher such as AllOf(GameMatcher.AllyPosition,
        /// GameMatcher.TargetAllyPositions).
        /// </summary>
        public static IMatcher<GameEntity> AllyPosition
        {
            get
            {
                if (_matcherAllyPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AllyPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAllyPosition = matcher;
                }

                return _matcherAllyPosition;
            }
        }

        /// <summary>
        /// Matcher over GameComponentsLookup.Appearance alone, stored in _matcherAppearance. Like
        /// the other properties, it costs one allocation on first use and none on later reads.
        /// </summary>
        public static IMatcher<GameEntity> Appearance
        {
            get
            {
                if (_matcherAppearance == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Appearance);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAppearance = matcher;
                }

                return _matcherAppearance;
            }
        }

        /// <summary>
        /// Selects entities that carry AscendingItem. The matcher has exactly one required index
        /// and no any-of or none-of part, so the presence of that one component alone decides the
        /// match.
        /// </summary>
        public static IMatcher<GameEntity> AscendingItem
        {
            get
            {
                if (_matcherAscendingItem == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AscendingItem);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAscendingItem = matcher;
                }

                return _matcherAscendingItem;
            }
        }

        /// <summary>
        /// Matcher for AttackBlocked. Because this property exposes only the one-index all-of form,
        /// excluding such entities from another query needs a separate matcher built by the caller.
        /// </summary>
        public static IMatcher<GameEntity> AttackBlocked
        {
            get
            {
                if (_matcherAttackBlocked == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackBlocked);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAttackBlocked = matcher;
                }

                return _matcherAttackBlocked;
            }
        }

        /// <summary>
        /// Shared matcher for AttackProjectile. AttackProjectileGuaranteed and Projectile are
        /// separate indices, so entities holding only one of those are not matched here.
        /// </summary>
        public static IMatcher<GameEntity> AttackProjectile
        {
            get
            {
                if (_matcherAttackProjectile == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackProjectile);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAttackProjectile = matcher;
                }

                return _matcherAttackProjectile;
            }
        }

        /// <summary>
        /// Matcher over AttackProjectileGuaranteed. To select entities holding either projectile
        /// component, pass this property and AttackProjectile to AnyOf(params
        /// IMatcher&lt;GameEntity&gt;[]).
        /// </summary>
        public static IMatcher<GameEntity> AttackProjectileGuaranteed
        {
            get
            {
                if (_matcherAttackProjectileGuaranteed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackProjectileGuaranteed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAttackProjectileGuaranteed = matcher;
                }

                return _matcherAttackProjectileGuaranteed;
            }
        }

        /// <summary>
        /// Cached matcher for AttackSpritesPath, tested by presence only. Whatever the component
        /// stores plays no part in whether an entity matches.
        /// </summary>
        public static IMatcher<GameEntity> AttackSpritesPath
        {
            get
            {
                if (_matcherAttackSpritesPath == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.AttackSpritesPath);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherAttackSpritesPath = matcher;
                }

                return _matcherAttackSpritesPath;
            }
        }

        /// <summary>
        /// Matcher for BlowUpIfLethal. It is created from its lookup index on first access and kept
        /// in _matcherBlowUpIfLethal after that.
        /// </summary>
        public static IMatcher<GameEntity> BlowUpIfLethal
        {
            get
            {
                if (_matcherBlowUpIfLethal == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.BlowUpIfLethal);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBlowUpIfLethal = matcher;
                }

                return _matcherBlowUpIfLethal;
            }
        }

        /// <summary>
        /// Matches BossAdd holders. Its index differs from Boss, so an entity with BossAdd but
        /// without Boss is selected here and not by the Boss matcher.
        /// </summary>
        public static IMatcher<GameEntity> BossAdd
        {
            get
            {
                if (_matcherBossAdd == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.BossAdd);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBossAdd = matcher;
                }

                return _matcherBossAdd;
            }
        }

        /// <summary>
        /// Matcher over the Boss index only. Entities that hold ElectricTwinsBoss, MagicianBoss,
        /// CleaningBossUp or another Boss-named component match here only if they also hold Boss
        /// itself.
        /// </summary>
        public static IMatcher<GameEntity> Boss
        {
            get
            {
                if (_matcherBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Boss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBoss = matcher;
                }

                return _matcherBoss;
            }
        }

        /// <summary>
        /// Shared matcher for BossDependant. For example, GameMatcher.AllOf(GameMatcher.Boss,
        /// GameMatcher.BossDependant) requires both indices on one entity, while each property
        /// alone requires just its own.
        /// </summary>
        public static IMatcher<GameEntity> BossDependant
        {
            get
            {
                if (_matcherBossDependant == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.BossDependant);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBossDependant = matcher;
                }

                return _matcherBossDependant;
            }
        }

        /// <summary>
        /// Matcher for the BuildupBar component. It is distinct from BuildupDisplay below, and each
        /// keeps its own cached instance and index.
        /// </summary>
        public static IMatcher<GameEntity> BuildupBar
        {
            get
            {
                if (_matcherBuildupBar == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.BuildupBar);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBuildupBar = matcher;
                }

                return _matcherBuildupBar;
            }
        }

        /// <summary>
        /// Selects entities holding BuildupDisplay. The matcher is built on the first read that
        /// finds _matcherBuildupDisplay null and is reused afterwards.
        /// </summary>
        public static IMatcher<GameEntity> BuildupDisplay
        {
            get
            {
                if (_matcherBuildupDisplay == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.BuildupDisplay);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherBuildupDisplay = matcher;
                }

                return _matcherBuildupDisplay;
            }
        }

        /// <summary>
        /// Matcher for CameraShake. LightShake, StrongShake, SuperStrongShake and
        /// LongZoomLightShake are separate indices, so this matcher does not cover them; AnyOf over
        /// the wanted properties gathers several of them into one matcher.
        /// </summary>
        public static IMatcher<GameEntity> CameraShake
        {
            get
            {
                if (_matcherCameraShake == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CameraShake);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCameraShake = matcher;
                }

                return _matcherCameraShake;
            }
        }

        /// <summary>
        /// Matcher for the Cast index only. The related CastDuration, CastIndex and CastLeft
        /// components each have their own property, and none of them is implied by this one.
        /// </summary>
        public static IMatcher<GameEntity> Cast
        {
            get
            {
                if (_matcherCast == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Cast);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCast = matcher;
                }

                return _matcherCast;
            }
        }

        /// <summary>
        /// Cached matcher for CastDuration. Matching tests presence only, so the contents of the
        /// component do not affect which entities are selected.
        /// </summary>
        public static IMatcher<GameEntity> CastDuration
        {
            get
            {
                if (_matcherCastDuration == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CastDuration);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCastDuration = matcher;
                }

                return _matcherCastDuration;
            }
        }

        /// <summary>
        /// Matches entities carrying the CastIndex component. The word index here names a
        /// component, not the lookup index that the matcher itself stores.
        /// </summary>
        public static IMatcher<GameEntity> CastIndex
        {
            get
            {
                if (_matcherCastIndex == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CastIndex);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCastIndex = matcher;
                }

                return _matcherCastIndex;
            }
        }

        /// <summary>
        /// Matcher over GameComponentsLookup.CastLeft. After the first build it is returned as one
        /// shared instance.
        /// </summary>
        public static IMatcher<GameEntity> CastLeft
        {
            get
            {
                if (_matcherCastLeft == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CastLeft);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCastLeft = matcher;
                }

                return _matcherCastLeft;
            }
        }

        /// <summary>
        /// Selects entities holding Casting. StartCasting and EndCasting use other indices, so
        /// entities holding only those fall outside this matcher.
        /// </summary>
        public static IMatcher<GameEntity> Casting
        {
            get
            {
                if (_matcherCasting == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Casting);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCasting = matcher;
                }

                return _matcherCasting;
            }
        }

        /// <summary>
        /// Matcher for Choices. It is built from a single index with the name table attached and
        /// then cached in _matcherChoices.
        /// </summary>
        public static IMatcher<GameEntity> Choices
        {
            get
            {
                if (_matcherChoices == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Choices);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherChoices = matcher;
                }

                return _matcherChoices;
            }
        }

        /// <summary>
        /// Shared matcher for CleaningBossUp. It does not involve the Boss index, so neither this
        /// matcher nor the Boss matcher selects entities on account of the other's component.
        /// </summary>
        public static IMatcher<GameEntity> CleaningBossUp
        {
            get
            {
                if (_matcherCleaningBossUp == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CleaningBossUp);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCleaningBossUp = matcher;
                }

                return _matcherCleaningBossUp;
            }
        }

        /// <summary>
        /// Matcher for CombatCursorHidden. Cursor is a separate index, so combining the two
        /// requires one of the AllOf or AnyOf helpers at the end of the class.
        /// </summary>
        public static IMatcher<GameEntity> CombatCursorHidden
        {
            get
            {
                if (_matcherCombatCursorHidden == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CombatCursorHidden);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCombatCursorHidden = matcher;
                }

                return _matcherCombatCursorHidden;
            }
        }

        /// <summary>
        /// Matches presence of the Conductor component. ConductorEvent, below, has its own index
        /// and cached matcher and is not implied by this one.
        /// </summary>
        public static IMatcher<GameEntity> Conductor
        {
            get
            {
                if (_matcherConductor == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Conductor);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherConductor = matcher;
                }

                return _matcherConductor;
            }
        }

        /// <summary>
        /// Matcher for ConductorEvent. It is built lazily like the others and never cleared,
        /// because no member here writes null back into its field.
        /// </summary>
        public static IMatcher<GameEntity> ConductorEvent
        {
            get
            {
                if (_matcherConductorEvent == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ConductorEvent);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherConductorEvent = matcher;
                }

                return _matcherConductorEvent;
            }
        }

        /// <summary>
        /// Selects entities carrying Contacts. GameComponentsLookup.Contacts is read only on the
        /// first access, and after that the stored matcher is returned directly.
        /// </summary>
        public static IMatcher<GameEntity> Contacts
        {
            get
            {
                if (_matcherContacts == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Contacts);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherContacts = matcher;
                }

                return _matcherContacts;
            }
        }

        /// <summary>
        /// Matcher for the Cooldown index. CooldownDuration, CooldownLeft and CooldownUp are
        /// separate components, so an entity holding only one of those is not matched here.
        /// </summary>
        public static IMatcher<GameEntity> Cooldown
        {
            get
            {
                if (_matcherCooldown == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Cooldown);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCooldown = matcher;
                }

                return _matcherCooldown;
            }
        }

        /// <summary>
        /// Shared matcher for CooldownDuration. For example, AllOf(GameMatcher.Cooldown,
        /// GameMatcher.CooldownDuration) narrows the selection to entities holding both components.
        /// </summary>
        public static IMatcher<GameEntity> CooldownDuration
        {
            get
            {
                if (_matcherCooldownDuration == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CooldownDuration);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCooldownDuration = matcher;
                }

                return _matcherCooldownDuration;
            }
        }

        /// <summary>
        /// Matcher for CooldownLeft. Once built, it is returned from _matcherCooldownLeft on later
        /// reads.
        /// </summary>
        public static IMatcher<GameEntity> CooldownLeft
        {
            get
            {
                if (_matcherCooldownLeft == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CooldownLeft);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCooldownLeft = matcher;
                }

                return _matcherCooldownLeft;
            }
        }

        /// <summary>
        /// Selects entities with CooldownUp. This matcher only requires the index, so excluding
        /// such entities from a wider query needs a matcher built elsewhere.
        /// </summary>
        public static IMatcher<GameEntity> CooldownUp
        {
            get
            {
                if (_matcherCooldownUp == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.CooldownUp);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCooldownUp = matcher;
                }

                return _matcherCooldownUp;
            }
        }

        /// <summary>
        /// Matcher for Cursor. MousePosition and CombatCursorHidden are other indices and are not
        /// covered by it.
        /// </summary>
        public static IMatcher<GameEntity> Cursor
        {
            get
            {
                if (_matcherCursor == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Cursor);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherCursor = matcher;
                }

                return _matcherCursor;
            }
        }

        /// <summary>
        /// Matcher over DamageAfterReductions. It is neither implied by Damage nor implies it,
        /// because each property requires only its own index.
        /// </summary>
        public static IMatcher<GameEntity> DamageAfterReductions
        {
            get
            {
                if (_matcherDamageAfterReductions == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageAfterReductions);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDamageAfterReductions = matcher;
                }

                return _matcherDamageAfterReductions;
            }
        }

        /// <summary>
        /// Cached matcher for the Damage component. DamageDealt, DamageGuaranteed,
        /// DamageAfterReductions and LastDamageSource are separate indices with their own
        /// properties.
        /// </summary>
        public static IMatcher<GameEntity> Damage
        {
            get
            {
                if (_matcherDamage == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Damage);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDamage = matcher;
                }

                return _matcherDamage;
            }
        }

        /// <summary>
        /// Selects entities holding DamageDealt. The matcher is created on the first read and
        /// returned by reference afterwards.
        /// </summary>
        public static IMatcher<GameEntity> DamageDealt
        {
            get
            {
                if (_matcherDamageDealt == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageDealt);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDamageDealt = matcher;
                }

                return _matcherDamageDealt;
            }
        }

        /// <summary>
        /// Matcher for DamageGuaranteed. AnyOf(GameMatcher.Damage, GameMatcher.DamageGuaranteed)
        /// would gather entities that hold either one of the two components.
        /// </summary>
        public static IMatcher<GameEntity> DamageGuaranteed
        {
            get
            {
                if (_matcherDamageGuaranteed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DamageGuaranteed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDamageGuaranteed = matcher;
                }

                return _matcherDamageGuaranteed;
            }
        }

        /// <summary>
        /// Matcher for DefencePivotScreenPosition. It is distinct from PivotScreenPosition further
        /// down, which tests a different index.
        /// </summary>
        public static IMatcher<GameEntity> DefencePivotScreenPosition
        {
            get
            {
                if (_matcherDefencePivotScreenPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DefencePivotScreenPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDefencePivotScreenPosition = matcher;
                }

                return _matcherDefencePivotScreenPosition;
            }
        }

        /// <summary>
        /// Shared matcher over DefencePivotTransform. Transform and PivotTransform are separate
        /// indices with their own properties.
        /// </summary>
        public static IMatcher<GameEntity> DefencePivotTransform
        {
            get
            {
                if (_matcherDefencePivotTransform == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DefencePivotTransform);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDefencePivotTransform = matcher;
                }

                return _matcherDefencePivotTransform;
            }
        }

        /// <summary>
        /// Matches holders of DefendingFromTarget. Target is another index and is not required by
        /// this matcher.
        /// </summary>
        public static IMatcher<GameEntity> DefendingFromTarget
        {
            get
            {
                if (_matcherDefendingFromTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DefendingFromTarget);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDefendingFromTarget = matcher;
                }

                return _matcherDefendingFromTarget;
            }
        }

        /// <summary>
        /// Matcher for the Delay index. DelayDuration, DelayedAction, FrameDelay and
        /// ExchangingDelays are other components that this matcher does not cover.
        /// </summary>
        public static IMatcher<GameEntity> Delay
        {
            get
            {
                if (_matcherDelay == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Delay);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDelay = matcher;
                }

                return _matcherDelay;
            }
        }

        /// <summary>
        /// Cached matcher for DelayDuration. It is built with the shared componentNames array, so
        /// its index can be shown by name.
        /// </summary>
        public static IMatcher<GameEntity> DelayDuration
        {
            get
            {
                if (_matcherDelayDuration == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DelayDuration);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDelayDuration = matcher;
                }

                return _matcherDelayDuration;
            }
        }

        /// <summary>
        /// Matcher for DelayedAction. It is created when its field is found null and is then
        /// returned as the same object on later reads.
        /// </summary>
        public static IMatcher<GameEntity> DelayedAction
        {
            get
            {
                if (_matcherDelayedAction == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DelayedAction);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDelayedAction = matcher;
                }

                return _matcherDelayedAction;
            }
        }

        /// <summary>
        /// Selects entities carrying DestroyTimer. Presence alone decides the match, and anything
        /// stored in the component is left to the code that reads the matched entities.
        /// </summary>
        public static IMatcher<GameEntity> DestroyTimer
        {
            get
            {
                if (_matcherDestroyTimer == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DestroyTimer);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDestroyTimer = matcher;
                }

                return _matcherDestroyTimer;
            }
        }

        /// <summary>
        /// Matcher for Destructed. It is separate from Killed and Disappeared, each of which has
        /// its own index.
        /// </summary>
        public static IMatcher<GameEntity> Destructed
        {
            get
            {
                if (_matcherDestructed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Destructed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDestructed = matcher;
                }

                return _matcherDestructed;
            }
        }

        /// <summary>
        /// Matcher over DirectedAttackArray. The DirectedAttack-prefixed properties that follow
        /// each test a different index, and PregeneratedDirectedAttackId is yet another.
        /// </summary>
        public static IMatcher<GameEntity> DirectedAttackArray
        {
            get
            {
                if (_matcherDirectedAttackArray == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DirectedAttackArray);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDirectedAttackArray = matcher;
                }

                return _matcherDirectedAttackArray;
            }
        }

        /// <summary>
        /// Shared matcher for DirectedAttackId. It is distinct from PregeneratedDirectedAttackId,
        /// whose lookup index differs.
        /// </summary>
        public static IMatcher<GameEntity> DirectedAttackId
        {
            get
            {
                if (_matcherDirectedAttackId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DirectedAttackId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDirectedAttackId = matcher;
                }

                return _matcherDirectedAttackId;
            }
        }

        /// <summary>
        /// Matches presence of DirectedAttackPrefab. The matcher is built from its lookup index on
        /// first access.
        /// </summary>
        public static IMatcher<GameEntity> DirectedAttackPrefab
        {
            get
            {
                if (_matcherDirectedAttackPrefab == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DirectedAttackPrefab);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDirectedAttackPrefab = matcher;
                }

                return _matcherDirectedAttackPrefab;
            }
        }

        /// <summary>
        /// Cached matcher for DirectedAttackSetup. To require setup and start together, combine
        /// this property with DirectedAttackStart through AllOf.
        /// </summary>
        public static IMatcher<GameEntity> DirectedAttackSetup
        {
            get
            {
                if (_matcherDirectedAttackSetup == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DirectedAttackSetup);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDirectedAttackSetup = matcher;
                }

                return _matcherDirectedAttackSetup;
            }
        }

        /// <summary>
        /// Matcher for DirectedAttackStart. After the first build it is returned from
        /// _matcherDirectedAttackStart.
        /// </summary>
        public static IMatcher<GameEntity> DirectedAttackStart
        {
            get
            {
                if (_matcherDirectedAttackStart == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DirectedAttackStart);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDirectedAttackStart = matcher;
                }

                return _matcherDirectedAttackStart;
            }
        }

        /// <summary>
        /// Selects entities with DisabledForRiposte. Ripostable and ReadyForRiposteDamage are other
        /// indices and are not tested here.
        /// </summary>
        public static IMatcher<GameEntity> DisabledForRiposte
        {
            get
            {
                if (_matcherDisabledForRiposte == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DisabledForRiposte);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDisabledForRiposte = matcher;
                }

                return _matcherDisabledForRiposte;
            }
        }

        /// <summary>
        /// Matcher for Disappeared. It has one required index and excludes nothing, so any entity
        /// holding that component qualifies.
        /// </summary>
        public static IMatcher<GameEntity> Disappeared
        {
            get
            {
                if (_matcherDisappeared == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Disappeared);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDisappeared = matcher;
                }

                return _matcherDisappeared;
            }
        }

        /// <summary>
        /// Matcher for DodgeSpell. DodgeSpellUsed is a separate index, so an entity holding only
        /// that one does not match here, and Spell is not required either.
        /// </summary>
        public static IMatcher<GameEntity> DodgeSpell
        {
            get
            {
                if (_matcherDodgeSpell == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DodgeSpell);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDodgeSpell = matcher;
                }

                return _matcherDodgeSpell;
            }
        }

        /// <summary>
        /// Shared matcher for DodgeSpellUsed. AllOf(GameMatcher.DodgeSpell,
        /// GameMatcher.DodgeSpellUsed) would require both components on the same entity.
        /// </summary>
        public static IMatcher<GameEntity> DodgeSpellUsed
        {
            get
            {
                if (_matcherDodgeSpellUsed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DodgeSpellUsed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDodgeSpellUsed = matcher;
                }

                return _matcherDodgeSpellUsed;
            }
        }

        /// <summary>
        /// Matcher over DrainedLife. It is built lazily and kept for as long as the static field
        /// holds it.
        /// </summary>
        public static IMatcher<GameEntity> DrainedLife
        {
            get
            {
                if (_matcherDrainedLife == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.DrainedLife);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherDrainedLife = matcher;
                }

                return _matcherDrainedLife;
            }
        }

        /// <summary>
        /// Matches holders of EffectImmune. ImmunityIgnored is a different index with its own
        /// property, so the two matchers select independently.
        /// </summary>
        public static IMatcher<GameEntity> EffectImmune
        {
            get
            {
                if (_matcherEffectImmune == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EffectImmune);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEffectImmune = matcher;
                }

                return _matcherEffectImmune;
            }
        }

        /// <summary>
        /// Matcher for EffectLink. EntityLink, SpellLink and AffectableLink are separate indices
        /// with their own cached matchers.
        /// </summary>
        public static IMatcher<GameEntity> EffectLink
        {
            get
            {
                if (_matcherEffectLink == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EffectLink);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEffectLink = matcher;
                }

                return _matcherEffectLink;
            }
        }

        /// <summary>
        /// Cached matcher for EffectPrototype, decided by the presence of that single index.
        /// </summary>
        public static IMatcher<GameEntity> EffectPrototype
        {
            get
            {
                if (_matcherEffectPrototype == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EffectPrototype);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEffectPrototype = matcher;
                }

                return _matcherEffectPrototype;
            }
        }

        /// <summary>
        /// Matcher for Effects. It is distinct from GuaranteedEffects, which tests another index.
        /// </summary>
        public static IMatcher<GameEntity> Effects
        {
            get
            {
                if (_matcherEffects == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Effects);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEffects = matcher;
                }

                return _matcherEffects;
            }
        }

        /// <summary>
        /// Matcher for Electric. ElectricTwinsBoss is its own index, so this matcher does not reach
        /// entities that hold only that one.
        /// </summary>
        public static IMatcher<GameEntity> Electric
        {
            get
            {
                if (_matcherElectric == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Electric);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherElectric = matcher;
                }

                return _matcherElectric;
            }
        }

        /// <summary>
        /// Shared matcher for ElectricTwinsBoss. It does not require Boss, so combine it with
        /// GameMatcher.Boss through AllOf when both are needed.
        /// </summary>
        public static IMatcher<GameEntity> ElectricTwinsBoss
        {
            get
            {
                if (_matcherElectricTwinsBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ElectricTwinsBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherElectricTwinsBoss = matcher;
                }

                return _matcherElectricTwinsBoss;
            }
        }

        /// <summary>
        /// Matcher over Element. ActiveElement and ElementSpiderBoss are separate indices and are
        /// not covered.
        /// </summary>
        public static IMatcher<GameEntity> Element
        {
            get
            {
                if (_matcherElement == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Element);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherElement = matcher;
                }

                return _matcherElement;
            }
        }

        /// <summary>
        /// Matches holders of ElementSpiderBoss. The matcher is built from
        /// GameComponentsLookup.ElementSpiderBoss on the first read.
        /// </summary>
        public static IMatcher<GameEntity> ElementSpiderBoss
        {
            get
            {
                if (_matcherElementSpiderBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ElementSpiderBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherElementSpiderBoss = matcher;
                }

                return _matcherElementSpiderBoss;
            }
        }

        /// <summary>
        /// Matcher for EndCasting. AnyOf(GameMatcher.StartCasting, GameMatcher.EndCasting) would
        /// catch entities that hold either of the two.
        /// </summary>
        public static IMatcher<GameEntity> EndCasting
        {
            get
            {
                if (_matcherEndCasting == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EndCasting);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEndCasting = matcher;
                }

                return _matcherEndCasting;
            }
        }

        /// <summary>
        /// Cached matcher for EnemyPack. Later reads return the same reference that the first read
        /// stored.
        /// </summary>
        public static IMatcher<GameEntity> EnemyPack
        {
            get
            {
                if (_matcherEnemyPack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnemyPack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnemyPack = matcher;
                }

                return _matcherEnemyPack;
            }
        }

        /// <summary>
        /// Matcher for EnteredFifthPhase. The five EnteredPhase matchers are independent one-index
        /// matchers, so holding EnteredFifthPhase does not make an entity match EnteredFourthPhase
        /// or any other phase matcher.
        /// </summary>
        public static IMatcher<GameEntity> EnteredFifthPhase
        {
            get
            {
                if (_matcherEnteredFifthPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnteredFifthPhase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnteredFifthPhase = matcher;
                }

                return _matcherEnteredFifthPhase;
            }
        }

        /// <summary>
        /// Shared matcher for EnteredFirstPhase. Phase is a separate index and is not required by
        /// this matcher.
        /// </summary>
        public static IMatcher<GameEntity> EnteredFirstPhase
        {
            get
            {
                if (_matcherEnteredFirstPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnteredFirstPhase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnteredFirstPhase = matcher;
                }

                return _matcherEnteredFirstPhase;
            }
        }

        /// <summary>
        /// Matcher for EnteredFourthPhase. For example, AnyOf(GameMatcher.EnteredFourthPhase,
        /// GameMatcher.EnteredFifthPhase) selects entities holding either of the two.
        /// </summary>
        public static IMatcher<GameEntity> EnteredFourthPhase
        {
            get
            {
                if (_matcherEnteredFourthPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnteredFourthPhase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnteredFourthPhase = matcher;
                }

                return _matcherEnteredFourthPhase;
            }
        }

        /// <summary>
        /// Cached matcher for EnteredSecondPhase. It shares no index with SecondPhaseHpCondition,
        /// so each selects its own holders.
        /// </summary>
        public static IMatcher<GameEntity> EnteredSecondPhase
        {
            get
            {
                if (_matcherEnteredSecondPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnteredSecondPhase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnteredSecondPhase = matcher;
                }

                return _matcherEnteredSecondPhase;
            }
        }

        /// <summary>
        /// Matcher for EnteredThirdPhase. It is built on the first read and kept in
        /// _matcherEnteredThirdPhase.
        /// </summary>
        public static IMatcher<GameEntity> EnteredThirdPhase
        {
            get
            {
                if (_matcherEnteredThirdPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EnteredThirdPhase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEnteredThirdPhase = matcher;
                }

                return _matcherEnteredThirdPhase;
            }
        }

        /// <summary>
        /// Matcher for EntityLink. It is created lazily from its lookup index and then returned as
        /// one shared instance.
        /// </summary>
        public static IMatcher<GameEntity> EntityLink
        {
            get
            {
                if (_matcherEntityLink == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.EntityLink);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherEntityLink = matcher;
                }

                return _matcherEntityLink;
            }
        }

        /// <summary>
        /// Matcher for ExchangingDelays. Delay and DelayDuration are other indices that this
        /// matcher does not cover.
        /// </summary>
        public static IMatcher<GameEntity> ExchangingDelays
        {
            get
            {
                if (_matcherExchangingDelays == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ExchangingDelays);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherExchangingDelays = matcher;
                }

                return _matcherExchangingDelays;
            }
        }

        /// <summary>
        /// Cached matcher for FailedLastHits. PlacedLastHit is a separate index with its own
        /// property.
        /// </summary>
        public static IMatcher<GameEntity> FailedLastHits
        {
            get
            {
                if (_matcherFailedLastHits == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FailedLastHits);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFailedLastHits = matcher;
                }

                return _matcherFailedLastHits;
            }
        }

        /// <summary>
        /// Matcher for FifthPhaseHpCondition. The per-phase HpCondition matchers and
        /// PhaseHpConditions each test a different index, so none of them stands in for another.
        /// </summary>
        public static IMatcher<GameEntity> FifthPhaseHpCondition
        {
            get
            {
                if (_matcherFifthPhaseHpCondition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FifthPhaseHpCondition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFifthPhaseHpCondition = matcher;
                }

                return _matcherFifthPhaseHpCondition;
            }
        }

        /// <summary>
        /// Matcher for FinishDefenceMode. StartDefenceMode and RubberDefenceMode are separate
        /// components with their own properties.
        /// </summary>
        public static IMatcher<GameEntity> FinishDefenceMode
        {
            get
            {
                if (_matcherFinishDefenceMode == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FinishDefenceMode);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFinishDefenceMode = matcher;
                }

                return _matcherFinishDefenceMode;
            }
        }

        /// <summary>
        /// Shared matcher for FirstHeroBoss. It requires neither Hero nor Boss.
        /// </summary>
        public static IMatcher<GameEntity> FirstHeroBoss
        {
            get
            {
                if (_matcherFirstHeroBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FirstHeroBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFirstHeroBoss = matcher;
                }

                return _matcherFirstHeroBoss;
            }
        }

        /// <summary>
        /// Matcher for FollowingPlayer. It is distinct from FollowingZone below.
        /// </summary>
        public static IMatcher<GameEntity> FollowingPlayer
        {
            get
            {
                if (_matcherFollowingPlayer == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FollowingPlayer);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFollowingPlayer = matcher;
                }

                return _matcherFollowingPlayer;
            }
        }

        /// <summary>
        /// Matches holders of FollowingZone. The matcher is built once its field reads null.
        /// </summary>
        public static IMatcher<GameEntity> FollowingZone
        {
            get
            {
                if (_matcherFollowingZone == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FollowingZone);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFollowingZone = matcher;
                }

                return _matcherFollowingZone;
            }
        }

        /// <summary>
        /// Matcher for FourthPhaseHpCondition. After the first build it is cached in
        /// _matcherFourthPhaseHpCondition.
        /// </summary>
        public static IMatcher<GameEntity> FourthPhaseHpCondition
        {
            get
            {
                if (_matcherFourthPhaseHpCondition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FourthPhaseHpCondition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFourthPhaseHpCondition = matcher;
                }

                return _matcherFourthPhaseHpCondition;
            }
        }

        /// <summary>
        /// Matcher for FrameDelay. It is not implied by Delay, because the two use different lookup
        /// indices.
        /// </summary>
        public static IMatcher<GameEntity> FrameDelay
        {
            get
            {
                if (_matcherFrameDelay == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FrameDelay);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFrameDelay = matcher;
                }

                return _matcherFrameDelay;
            }
        }

        /// <summary>
        /// Matcher for FrontOrder. FrontOrderable is a different index, so an AllOf over both
        /// selects only entities holding the pair.
        /// </summary>
        public static IMatcher<GameEntity> FrontOrder
        {
            get
            {
                if (_matcherFrontOrder == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FrontOrder);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFrontOrder = matcher;
                }

                return _matcherFrontOrder;
            }
        }

        /// <summary>
        /// Cached matcher for FrontOrderable, tested by presence only.
        /// </summary>
        public static IMatcher<GameEntity> FrontOrderable
        {
            get
            {
                if (_matcherFrontOrderable == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FrontOrderable);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFrontOrderable = matcher;
                }

                return _matcherFrontOrderable;
            }
        }

        /// <summary>
        /// Matcher for FullscreenDeathFx. ScreenBorderFx and the Fx-prefixed matchers below are
        /// separate indices.
        /// </summary>
        public static IMatcher<GameEntity> FullscreenDeathFx
        {
            get
            {
                if (_matcherFullscreenDeathFx == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FullscreenDeathFx);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFullscreenDeathFx = matcher;
                }

                return _matcherFullscreenDeathFx;
            }
        }

        /// <summary>
        /// Matcher for FxChromaticAberration. It is built from its single index with the shared
        /// name table attached.
        /// </summary>
        public static IMatcher<GameEntity> FxChromaticAberration
        {
            get
            {
                if (_matcherFxChromaticAberration == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FxChromaticAberration);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFxChromaticAberration = matcher;
                }

                return _matcherFxChromaticAberration;
            }
        }

        /// <summary>
        /// Shared matcher for FxColorize. An AnyOf with FxRipple and FxChromaticAberration would
        /// gather entities holding any of the three.
        /// </summary>
        public static IMatcher<GameEntity> FxColorize
        {
            get
            {
                if (_matcherFxColorize == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FxColorize);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFxColorize = matcher;
                }

                return _matcherFxColorize;
            }
        }

        /// <summary>
        /// Matcher for FxId. Id is a different index with its own property, so neither matcher
        /// covers the other.
        /// </summary>
        public static IMatcher<GameEntity> FxId
        {
            get
            {
                if (_matcherFxId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FxId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFxId = matcher;
                }

                return _matcherFxId;
            }
        }

        /// <summary>
        /// Cached matcher for FxPrefabPath. It is separate from AffectionFxPrefabPath, which uses
        /// another index.
        /// </summary>
        public static IMatcher<GameEntity> FxPrefabPath
        {
            get
            {
                if (_matcherFxPrefabPath == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FxPrefabPath);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFxPrefabPath = matcher;
                }

                return _matcherFxPrefabPath;
            }
        }

        /// <summary>
        /// Matcher for FxRipple. It is created lazily and returned by reference afterwards.
        /// </summary>
        public static IMatcher<GameEntity> FxRipple
        {
            get
            {
                if (_matcherFxRipple == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.FxRipple);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherFxRipple = matcher;
                }

                return _matcherFxRipple;
            }
        }

        /// <summary>
        /// Matcher for GameActiveElementListener. It uses a different index from ActiveElement, so
        /// holding one component does not make an entity match the other matcher.
        /// </summary>
        public static IMatcher<GameEntity> GameActiveElementListener
        {
            get
            {
                if (_matcherGameActiveElementListener == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.GameActiveElementListener);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherGameActiveElementListener = matcher;
                }

                return _matcherGameActiveElementListener;
            }
        }

        /// <summary>
        /// Matches holders of GameMonster. The matcher is built from
        /// GameComponentsLookup.GameMonster on the first read.
        /// </summary>
        public static IMatcher<GameEntity> GameMonster
        {
            get
            {
                if (_matcherGameMonster == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.GameMonster);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherGameMonster = matcher;
                }

                return _matcherGameMonster;
            }
        }

        /// <summary>
        /// Matcher for GameObj. Once built, it is kept in _matcherGameObj.
        /// </summary>
        public static IMatcher<GameEntity> GameObj
        {
            get
            {
                if (_matcherGameObj == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.GameObj);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherGameObj = matcher;
                }

                return _matcherGameObj;
            }
        }

        /// <summary>
        /// Matcher for GuaranteedEffects. Combine it with Effects through AllOf to require both
        /// components.
        /// </summary>
        public static IMatcher<GameEntity> GuaranteedEffects
        {
            get
            {
                if (_matcherGuaranteedEffects == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.GuaranteedEffects);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherGuaranteedEffects = matcher;
                }

                return _matcherGuaranteedEffects;
            }
        }

        /// <summary>
        /// Cached matcher for HeatStep. The Overheat matchers and LastHeatAddedTime use other
        /// indices.
        /// </summary>
        public static IMatcher<GameEntity> HeatStep
        {
            get
            {
                if (_matcherHeatStep == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.HeatStep);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherHeatStep = matcher;
                }

                return _matcherHeatStep;
            }
        }

        /// <summary>
        /// Matcher for Hero. HeroWeaponFx and FirstHeroBoss are separate indices, so entities
        /// holding only those are not matched.
        /// </summary>
        public static IMatcher<GameEntity> Hero
        {
            get
            {
                if (_matcherHero == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Hero);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherHero = matcher;
                }

                return _matcherHero;
            }
        }

        /// <summary>
        /// Shared matcher for HeroWeaponFx. It does not require Hero itself.
        /// </summary>
        public static IMatcher<GameEntity> HeroWeaponFx
        {
            get
            {
                if (_matcherHeroWeaponFx == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.HeroWeaponFx);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherHeroWeaponFx = matcher;
                }

                return _matcherHeroWeaponFx;
            }
        }

        /// <summary>
        /// Matcher for HitCatcher. It is distinct from HitDetector below.
        /// </summary>
        public static IMatcher<GameEntity> HitCatcher
        {
            get
            {
                if (_matcherHitCatcher == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.HitCatcher);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherHitCatcher = matcher;
                }

                return _matcherHitCatcher;
            }
        }

        /// <summary>
        /// Matches holders of HitDetector. AnyOf(GameMatcher.HitCatcher, GameMatcher.HitDetector)
        /// covers both components.
        /// </summary>
        public static IMatcher<GameEntity> HitDetector
        {
            get
            {
                if (_matcherHitDetector == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.HitDetector);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherHitDetector = matcher;
                }

                return _matcherHitDetector;
            }
        }

        /// <summary>
        /// Matcher for the Id component, tested by presence only. FxId, SpellId, AffectableId,
        /// DirectedAttackId and WatchingSkillId each have their own index, so none of them
        /// satisfies this matcher.
        /// </summary>
        public static IMatcher<GameEntity> Id
        {
            get
            {
                if (_matcherId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Id);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherId = matcher;
                }

                return _matcherId;
            }
        }

        /// <summary>
        /// Matcher for ImmunityIgnored. It is separate from EffectImmune.
        /// </summary>
        public static IMatcher<GameEntity> ImmunityIgnored
        {
            get
            {
                if (_matcherImmunityIgnored == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ImmunityIgnored);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherImmunityIgnored = matcher;
                }

                return _matcherImmunityIgnored;
            }
        }

        /// <summary>
        /// Cached matcher for ImpactSetup. It is created lazily from its lookup index.
        /// </summary>
        public static IMatcher<GameEntity> ImpactSetup
        {
            get
            {
                if (_matcherImpactSetup == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ImpactSetup);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherImpactSetup = matcher;
                }

                return _matcherImpactSetup;
            }
        }

        /// <summary>
        /// Matcher for InstantiatingPosition. StartingPosition, LocalPosition, WorldPosition and
        /// AllyPosition are other indices.
        /// </summary>
        public static IMatcher<GameEntity> InstantiatingPosition
        {
            get
            {
                if (_matcherInstantiatingPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.InstantiatingPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherInstantiatingPosition = matcher;
                }

                return _matcherInstantiatingPosition;
            }
        }

        /// <summary>
        /// Matches holders of Interrupted. After the first read, callers share the same instance.
        /// </summary>
        public static IMatcher<GameEntity> Interrupted
        {
            get
            {
                if (_matcherInterrupted == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Interrupted);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherInterrupted = matcher;
                }

                return _matcherInterrupted;
            }
        }

        /// <summary>
        /// Matcher for Killed. Destructed and Disappeared are not implied by it.
        /// </summary>
        public static IMatcher<GameEntity> Killed
        {
            get
            {
                if (_matcherKilled == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Killed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherKilled = matcher;
                }

                return _matcherKilled;
            }
        }

        /// <summary>
        /// Matcher for Knowledge. It is built while _matcherKnowledge is still null and returned
        /// from that field afterwards.
        /// </summary>
        public static IMatcher<GameEntity> Knowledge
        {
            get
            {
                if (_matcherKnowledge == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Knowledge);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherKnowledge = matcher;
                }

                return _matcherKnowledge;
            }
        }

        /// <summary>
        /// Cached matcher for LastDamageSource. It does not involve the Damage index.
        /// </summary>
        public static IMatcher<GameEntity> LastDamageSource
        {
            get
            {
                if (_matcherLastDamageSource == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LastDamageSource);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLastDamageSource = matcher;
                }

                return _matcherLastDamageSource;
            }
        }

        /// <summary>
        /// Matcher for LastHeatAddedTime. HeatStep is a different index.
        /// </summary>
        public static IMatcher<GameEntity> LastHeatAddedTime
        {
            get
            {
                if (_matcherLastHeatAddedTime == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LastHeatAddedTime);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLastHeatAddedTime = matcher;
                }

                return _matcherLastHeatAddedTime;
            }
        }

        /// <summary>
        /// Matcher for LastShuffledPosition. StartShuffle and ShuffleRoundsStack test other
        /// indices.
        /// </summary>
        public static IMatcher<GameEntity> LastShuffledPosition
        {
            get
            {
                if (_matcherLastShuffledPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LastShuffledPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLastShuffledPosition = matcher;
                }

                return _matcherLastShuffledPosition;
            }
        }

        /// <summary>
        /// Matcher for LightShake. It is distinct from LongZoomLightShake even though the names
        /// overlap.
        /// </summary>
        public static IMatcher<GameEntity> LightShake
        {
            get
            {
                if (_matcherLightShake == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LightShake);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLightShake = matcher;
                }

                return _matcherLightShake;
            }
        }

        /// <summary>
        /// Matches holders of LocalPosition. WorldPosition is separate, so an AllOf over both finds
        /// entities that carry the two.
        /// </summary>
        public static IMatcher<GameEntity> LocalPosition
        {
            get
            {
                if (_matcherLocalPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LocalPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLocalPosition = matcher;
                }

                return _matcherLocalPosition;
            }
        }

        /// <summary>
        /// Matcher for LockTarget. The plural LockTargets, along with LockTargetMark,
        /// LockTargetParent and LockedOnTarget, are all different indices.
        /// </summary>
        public static IMatcher<GameEntity> LockTarget
        {
            get
            {
                if (_matcherLockTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LockTarget);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLockTarget = matcher;
                }

                return _matcherLockTarget;
            }
        }

        /// <summary>
        /// Cached matcher for LockTargetMark, built from a single index.
        /// </summary>
        public static IMatcher<GameEntity> LockTargetMark
        {
            get
            {
                if (_matcherLockTargetMark == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LockTargetMark);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLockTargetMark = matcher;
                }

                return _matcherLockTargetMark;
            }
        }

        /// <summary>
        /// Matcher for LockTargetParent. It is created on the first read and reused after that.
        /// </summary>
        public static IMatcher<GameEntity> LockTargetParent
        {
            get
            {
                if (_matcherLockTargetParent == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LockTargetParent);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLockTargetParent = matcher;
                }

                return _matcherLockTargetParent;
            }
        }

        /// <summary>
        /// Matcher for LockTargets. It does not share an index with LockTarget, so the two do not
        /// match each other's entities.
        /// </summary>
        public static IMatcher<GameEntity> LockTargets
        {
            get
            {
                if (_matcherLockTargets == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LockTargets);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLockTargets = matcher;
                }

                return _matcherLockTargets;
            }
        }

        /// <summary>
        /// Matcher for LockedOnTarget. UnlockTargets is another index.
        /// </summary>
        public static IMatcher<GameEntity> LockedOnTarget
        {
            get
            {
                if (_matcherLockedOnTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LockedOnTarget);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLockedOnTarget = matcher;
                }

                return _matcherLockedOnTarget;
            }
        }

        /// <summary>
        /// Shared matcher for LongZoomLightShake. It is separate from CameraShake and LightShake.
        /// </summary>
        public static IMatcher<GameEntity> LongZoomLightShake
        {
            get
            {
                if (_matcherLongZoomLightShake == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.LongZoomLightShake);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherLongZoomLightShake = matcher;
                }

                return _matcherLongZoomLightShake;
            }
        }

        /// <summary>
        /// Matcher for MagicianBoss. Like the other named boss matchers, it does not require Boss.
        /// </summary>
        public static IMatcher<GameEntity> MagicianBoss
        {
            get
            {
                if (_matcherMagicianBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MagicianBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMagicianBoss = matcher;
                }

                return _matcherMagicianBoss;
            }
        }

        /// <summary>
        /// Matcher for MasterOfTheMillBoss. It is built lazily from its lookup index.
        /// </summary>
        public static IMatcher<GameEntity> MasterOfTheMillBoss
        {
            get
            {
                if (_matcherMasterOfTheMillBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MasterOfTheMillBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMasterOfTheMillBoss = matcher;
                }

                return _matcherMasterOfTheMillBoss;
            }
        }

        /// <summary>
        /// Matcher for MasterRaven. It is distinct from VesselRaven.
        /// </summary>
        public static IMatcher<GameEntity> MasterRaven
        {
            get
            {
                if (_matcherMasterRaven == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MasterRaven);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMasterRaven = matcher;
                }

                return _matcherMasterRaven;
            }
        }

        /// <summary>
        /// Matches holders of Material. The instance is cached in _matcherMaterial.
        /// </summary>
        public static IMatcher<GameEntity> Material
        {
            get
            {
                if (_matcherMaterial == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Material);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMaterial = matcher;
                }

                return _matcherMaterial;
            }
        }

        /// <summary>
        /// Matcher for MaxRage. Rage, RageBar and MaxReached are other indices.
        /// </summary>
        public static IMatcher<GameEntity> MaxRage
        {
            get
            {
                if (_matcherMaxRage == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MaxRage);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMaxRage = matcher;
                }

                return _matcherMaxRage;
            }
        }

        /// <summary>
        /// Cached matcher for MaxReached. It shares no index with MaxRage or OverheatMax.
        /// </summary>
        public static IMatcher<GameEntity> MaxReached
        {
            get
            {
                if (_matcherMaxReached == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MaxReached);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMaxReached = matcher;
                }

                return _matcherMaxReached;
            }
        }

        /// <summary>
        /// Matcher for MidgetBoss, tested by the presence of its one index.
        /// </summary>
        public static IMatcher<GameEntity> MidgetBoss
        {
            get
            {
                if (_matcherMidgetBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MidgetBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMidgetBoss = matcher;
                }

                return _matcherMidgetBoss;
            }
        }

        /// <summary>
        /// Matcher for MousePosition. Cursor is a separate index and is not required.
        /// </summary>
        public static IMatcher<GameEntity> MousePosition
        {
            get
            {
                if (_matcherMousePosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MousePosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMousePosition = matcher;
                }

                return _matcherMousePosition;
            }
        }

        /// <summary>
        /// Matcher for MoveCompleted. After the first build it is returned as a shared instance.
        /// </summary>
        public static IMatcher<GameEntity> MoveCompleted
        {
            get
            {
                if (_matcherMoveCompleted == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MoveCompleted);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMoveCompleted = matcher;
                }

                return _matcherMoveCompleted;
            }
        }

        /// <summary>
        /// Matcher for MutedSounds. SoundFxPath and Silenced are other indices.
        /// </summary>
        public static IMatcher<GameEntity> MutedSounds
        {
            get
            {
                if (_matcherMutedSounds == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.MutedSounds);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherMutedSounds = matcher;
                }

                return _matcherMutedSounds;
            }
        }

        /// <summary>
        /// Cached matcher for NailedPointIgnored. It is created from a single index with the name
        /// table attached.
        /// </summary>
        public static IMatcher<GameEntity> NailedPointIgnored
        {
            get
            {
                if (_matcherNailedPointIgnored == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.NailedPointIgnored);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherNailedPointIgnored = matcher;
                }

                return _matcherNailedPointIgnored;
            }
        }

        /// <summary>
        /// Matcher for Neutralized. Stunned, Staggered and Silenced are separate components.
        /// </summary>
        public static IMatcher<GameEntity> Neutralized
        {
            get
            {
                if (_matcherNeutralized == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Neutralized);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherNeutralized = matcher;
                }

                return _matcherNeutralized;
            }
        }

        /// <summary>
        /// Matches holders of NowFighting. The matcher is built on the first read that finds its
        /// field null.
        /// </summary>
        public static IMatcher<GameEntity> NowFighting
        {
            get
            {
                if (_matcherNowFighting == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.NowFighting);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherNowFighting = matcher;
                }

                return _matcherNowFighting;
            }
        }

        /// <summary>
        /// Matcher for Offset, tested by presence only.
        /// </summary>
        public static IMatcher<GameEntity> Offset
        {
            get
            {
                if (_matcherOffset == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Offset);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOffset = matcher;
                }

                return _matcherOffset;
            }
        }

        /// <summary>
        /// Matcher for OpenerPlayed. It is distinct from SpawnOnDeathPlayed.
        /// </summary>
        public static IMatcher<GameEntity> OpenerPlayed
        {
            get
            {
                if (_matcherOpenerPlayed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.OpenerPlayed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOpenerPlayed = matcher;
                }

                return _matcherOpenerPlayed;
            }
        }

        /// <summary>
        /// Cached matcher for Origin. StartingPosition is a different index.
        /// </summary>
        public static IMatcher<GameEntity> Origin
        {
            get
            {
                if (_matcherOrigin == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Origin);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOrigin = matcher;
                }

                return _matcherOrigin;
            }
        }

        /// <summary>
        /// Matcher for OverheatBar. OverheatLevel, OverheatMax and OverheatWatcher each test their
        /// own index.
        /// </summary>
        public static IMatcher<GameEntity> OverheatBar
        {
            get
            {
                if (_matcherOverheatBar == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.OverheatBar);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOverheatBar = matcher;
                }

                return _matcherOverheatBar;
            }
        }

        /// <summary>
        /// Matcher for OverheatLevel. For example, AllOf(GameMatcher.OverheatLevel,
        /// GameMatcher.OverheatMax) selects only entities holding both components.
        /// </summary>
        public static IMatcher<GameEntity> OverheatLevel
        {
            get
            {
                if (_matcherOverheatLevel == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.OverheatLevel);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOverheatLevel = matcher;
                }

                return _matcherOverheatLevel;
            }
        }

        /// <summary>
        /// Shared matcher for OverheatMax. It is built lazily and reused.
        /// </summary>
        public static IMatcher<GameEntity> OverheatMax
        {
            get
            {
                if (_matcherOverheatMax == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.OverheatMax);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOverheatMax = matcher;
                }

                return _matcherOverheatMax;
            }
        }

        /// <summary>
        /// Matcher for OverheatWatcher. It is kept in _matcherOverheatWatcher after the first read.
        /// </summary>
        public static IMatcher<GameEntity> OverheatWatcher
        {
            get
            {
                if (_matcherOverheatWatcher == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.OverheatWatcher);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherOverheatWatcher = matcher;
                }

                return _matcherOverheatWatcher;
            }
        }

        /// <summary>
        /// Matcher for PaperDragonBoss. PaperDragonEye and PaperDragonWound are separate indices.
        /// </summary>
        public static IMatcher<GameEntity> PaperDragonBoss
        {
            get
            {
                if (_matcherPaperDragonBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PaperDragonBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPaperDragonBoss = matcher;
                }

                return _matcherPaperDragonBoss;
            }
        }

        /// <summary>
        /// Cached matcher for PaperDragonEye. It does not require PaperDragonBoss.
        /// </summary>
        public static IMatcher<GameEntity> PaperDragonEye
        {
            get
            {
                if (_matcherPaperDragonEye == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PaperDragonEye);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPaperDragonEye = matcher;
                }

                return _matcherPaperDragonEye;
            }
        }

        /// <summary>
        /// Matcher for PaperDragonWound. It is built from its lookup index on first access.
        /// </summary>
        public static IMatcher<GameEntity> PaperDragonWound
        {
            get
            {
                if (_matcherPaperDragonWound == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PaperDragonWound);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPaperDragonWound = matcher;
                }

                return _matcherPaperDragonWound;
            }
        }

        /// <summary>
        /// Matcher for ParryAttributes. The other Parry-prefixed matchers and Parrying test
        /// different indices.
        /// </summary>
        public static IMatcher<GameEntity> ParryAttributes
        {
            get
            {
                if (_matcherParryAttributes == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ParryAttributes);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParryAttributes = matcher;
                }

                return _matcherParryAttributes;
            }
        }

        /// <summary>
        /// Matcher for ParryHintActive. It is distinct from Active.
        /// </summary>
        public static IMatcher<GameEntity> ParryHintActive
        {
            get
            {
                if (_matcherParryHintActive == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ParryHintActive);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParryHintActive = matcher;
                }

                return _matcherParryHintActive;
            }
        }

        /// <summary>
        /// Shared matcher for ParrySpamFactor, decided by presence only.
        /// </summary>
        public static IMatcher<GameEntity> ParrySpamFactor
        {
            get
            {
                if (_matcherParrySpamFactor == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ParrySpamFactor);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParrySpamFactor = matcher;
                }

                return _matcherParrySpamFactor;
            }
        }

        /// <summary>
        /// Matcher for ParryTarget. Target is a separate index.
        /// </summary>
        public static IMatcher<GameEntity> ParryTarget
        {
            get
            {
                if (_matcherParryTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ParryTarget);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParryTarget = matcher;
                }

                return _matcherParryTarget;
            }
        }

        /// <summary>
        /// Matcher for ParryWindow. It is created when its field is null and reused afterwards.
        /// </summary>
        public static IMatcher<GameEntity> ParryWindow
        {
            get
            {
                if (_matcherParryWindow == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ParryWindow);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParryWindow = matcher;
                }

                return _matcherParryWindow;
            }
        }

        /// <summary>
        /// Matcher for Parrying. StartParryRequest is another index, so an AnyOf over both catches
        /// entities holding either.
        /// </summary>
        public static IMatcher<GameEntity> Parrying
        {
            get
            {
                if (_matcherParrying == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Parrying);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherParrying = matcher;
                }

                return _matcherParrying;
            }
        }

        /// <summary>
        /// Matcher for Paused. It is separate from Stopped.
        /// </summary>
        public static IMatcher<GameEntity> Paused
        {
            get
            {
                if (_matcherPaused == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Paused);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPaused = matcher;
                }

                return _matcherPaused;
            }
        }

        /// <summary>
        /// Matcher for PerformedAbility. PerformedAttack, PerformedCastPoint and
        /// PerformedSacrificialAttack each have their own index.
        /// </summary>
        public static IMatcher<GameEntity> PerformedAbility
        {
            get
            {
                if (_matcherPerformedAbility == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PerformedAbility);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPerformedAbility = matcher;
                }

                return _matcherPerformedAbility;
            }
        }

        /// <summary>
        /// Cached matcher for PerformedAttack, built from a single index.
        /// </summary>
        public static IMatcher<GameEntity> PerformedAttack
        {
            get
            {
                if (_matcherPerformedAttack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PerformedAttack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPerformedAttack = matcher;
                }

                return _matcherPerformedAttack;
            }
        }

        /// <summary>
        /// Matcher for PerformedCastPoint. It is not implied by Cast or Casting.
        /// </summary>
        public static IMatcher<GameEntity> PerformedCastPoint
        {
            get
            {
                if (_matcherPerformedCastPoint == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PerformedCastPoint);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPerformedCastPoint = matcher;
                }

                return _matcherPerformedCastPoint;
            }
        }

        /// <summary>
        /// Matcher for PerformedSacrificialAttack. It is separate from StartingSacrificialAttack.
        /// </summary>
        public static IMatcher<GameEntity> PerformedSacrificialAttack
        {
            get
            {
                if (_matcherPerformedSacrificialAttack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PerformedSacrificialAttack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPerformedSacrificialAttack = matcher;
                }

                return _matcherPerformedSacrificialAttack;
            }
        }

        /// <summary>
        /// Matcher for Period. After the first build it is returned as the shared instance.
        /// </summary>
        public static IMatcher<GameEntity> Period
        {
            get
            {
                if (_matcherPeriod == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Period);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPeriod = matcher;
                }

                return _matcherPeriod;
            }
        }

        /// <summary>
        /// Matcher for Phase. The EnteredPhase and PhaseHpCondition components are not implied by
        /// it.
        /// </summary>
        public static IMatcher<GameEntity> Phase
        {
            get
            {
                if (_matcherPhase == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Phase);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPhase = matcher;
                }

                return _matcherPhase;
            }
        }

        /// <summary>
        /// Matcher for PhaseHpConditions. It uses a separate index from the individual
        /// SecondPhaseHpCondition through FifthPhaseHpCondition matchers.
        /// </summary>
        public static IMatcher<GameEntity> PhaseHpConditions
        {
            get
            {
                if (_matcherPhaseHpConditions == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PhaseHpConditions);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPhaseHpConditions = matcher;
                }

                return _matcherPhaseHpConditions;
            }
        }

        /// <summary>
        /// Matcher for PivotScreenPosition. It is distinct from DefencePivotScreenPosition.
        /// </summary>
        public static IMatcher<GameEntity> PivotScreenPosition
        {
            get
            {
                if (_matcherPivotScreenPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PivotScreenPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPivotScreenPosition = matcher;
                }

                return _matcherPivotScreenPosition;
            }
        }

        /// <summary>
        /// Cached matcher for PivotTransform. Transform is another index.
        /// </summary>
        public static IMatcher<GameEntity> PivotTransform
        {
            get
            {
                if (_matcherPivotTransform == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PivotTransform);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPivotTransform = matcher;
                }

                return _matcherPivotTransform;
            }
        }

        /// <summary>
        /// Matcher for PlacedLastHit. It is separate from FailedLastHits.
        /// </summary>
        public static IMatcher<GameEntity> PlacedLastHit
        {
            get
            {
                if (_matcherPlacedLastHit == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PlacedLastHit);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPlacedLastHit = matcher;
                }

                return _matcherPlacedLastHit;
            }
        }

        /// <summary>
        /// Matcher for PlayerRespawnRequest. It is built lazily and shared.
        /// </summary>
        public static IMatcher<GameEntity> PlayerRespawnRequest
        {
            get
            {
                if (_matcherPlayerRespawnRequest == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PlayerRespawnRequest);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPlayerRespawnRequest = matcher;
                }

                return _matcherPlayerRespawnRequest;
            }
        }

        /// <summary>
        /// Matcher for PregeneratedDirectedAttackId. It is separate from DirectedAttackId.
        /// </summary>
        public static IMatcher<GameEntity> PregeneratedDirectedAttackId
        {
            get
            {
                if (_matcherPregeneratedDirectedAttackId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PregeneratedDirectedAttackId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPregeneratedDirectedAttackId = matcher;
                }

                return _matcherPregeneratedDirectedAttackId;
            }
        }

        /// <summary>
        /// Matches holders of Producer. The matcher is created from GameComponentsLookup.Producer
        /// on the first read.
        /// </summary>
        public static IMatcher<GameEntity> Producer
        {
            get
            {
                if (_matcherProducer == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Producer);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherProducer = matcher;
                }

                return _matcherProducer;
            }
        }

        /// <summary>
        /// Matcher for Projectile. AttackProjectile is a different index, so neither matcher covers
        /// the other's entities.
        /// </summary>
        public static IMatcher<GameEntity> Projectile
        {
            get
            {
                if (_matcherProjectile == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Projectile);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherProjectile = matcher;
                }

                return _matcherProjectile;
            }
        }

        /// <summary>
        /// Cached matcher for PromiseHandle, decided by presence only.
        /// </summary>
        public static IMatcher<GameEntity> PromiseHandle
        {
            get
            {
                if (_matcherPromiseHandle == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.PromiseHandle);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPromiseHandle = matcher;
                }

                return _matcherPromiseHandle;
            }
        }

        /// <summary>
        /// Matcher for Pure. Once built, it is returned from _matcherPure.
        /// </summary>
        public static IMatcher<GameEntity> Pure
        {
            get
            {
                if (_matcherPure == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Pure);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherPure = matcher;
                }

                return _matcherPure;
            }
        }

        /// <summary>
        /// Matcher for QuestMark, built from its single lookup index.
        /// </summary>
        public static IMatcher<GameEntity> QuestMark
        {
            get
            {
                if (_matcherQuestMark == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.QuestMark);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherQuestMark = matcher;
                }

                return _matcherQuestMark;
            }
        }

        /// <summary>
        /// Matcher for Radius, decided by presence only.
        /// </summary>
        public static IMatcher<GameEntity> Radius
        {
            get
            {
                if (_matcherRadius == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Radius);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRadius = matcher;
                }

                return _matcherRadius;
            }
        }

        /// <summary>
        /// Matcher for RageBar. It is distinct from Rage and MaxRage.
        /// </summary>
        public static IMatcher<GameEntity> RageBar
        {
            get
            {
                if (_matcherRageBar == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.RageBar);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRageBar = matcher;
                }

                return _matcherRageBar;
            }
        }

        /// <summary>
        /// Matcher for Rage. For example, AllOf(GameMatcher.Rage, GameMatcher.MaxRage) requires
        /// both indices on one entity.
        /// </summary>
        public static IMatcher<GameEntity> Rage
        {
            get
            {
                if (_matcherRage == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Rage);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRage = matcher;
                }

                return _matcherRage;
            }
        }

        /// <summary>
        /// Matcher for Reached. It is separate from MaxReached.
        /// </summary>
        public static IMatcher<GameEntity> Reached
        {
            get
            {
                if (_matcherReached == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Reached);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherReached = matcher;
                }

                return _matcherReached;
            }
        }

        /// <summary>
        /// Matcher for ReadyForRiposteDamage. It is not implied by Ripostable.
        /// </summary>
        public static IMatcher<GameEntity> ReadyForRiposteDamage
        {
            get
            {
                if (_matcherReadyForRiposteDamage == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ReadyForRiposteDamage);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherReadyForRiposteDamage = matcher;
                }

                return _matcherReadyForRiposteDamage;
            }
        }

        /// <summary>
        /// Cached matcher for ReadyToVisualize, built lazily.
        /// </summary>
        public static IMatcher<GameEntity> ReadyToVisualize
        {
            get
            {
                if (_matcherReadyToVisualize == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ReadyToVisualize);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherReadyToVisualize = matcher;
                }

                return _matcherReadyToVisualize;
            }
        }

        /// <summary>
        /// Matcher for ReplenishingHp. ReplenishingStamina is another index, so an AnyOf over both
        /// catches either.
        /// </summary>
        public static IMatcher<GameEntity> ReplenishingHp
        {
            get
            {
                if (_matcherReplenishingHp == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ReplenishingHp);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherReplenishingHp = matcher;
                }

                return _matcherReplenishingHp;
            }
        }

        /// <summary>
        /// Matcher for ReplenishingStamina. It is separate from StaminaBar and ShowStaminaBar.
        /// </summary>
        public static IMatcher<GameEntity> ReplenishingStamina
        {
            get
            {
                if (_matcherReplenishingStamina == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ReplenishingStamina);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherReplenishingStamina = matcher;
                }

                return _matcherReplenishingStamina;
            }
        }

        /// <summary>
        /// Matcher for Ripostable, decided by presence only.
        /// </summary>
        public static IMatcher<GameEntity> Ripostable
        {
            get
            {
                if (_matcherRipostable == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Ripostable);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRipostable = matcher;
                }

                return _matcherRipostable;
            }
        }

        /// <summary>
        /// Matcher for RubberDefenceMode. It is distinct from RubberMode.
        /// </summary>
        public static IMatcher<GameEntity> RubberDefenceMode
        {
            get
            {
                if (_matcherRubberDefenceMode == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.RubberDefenceMode);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRubberDefenceMode = matcher;
                }

                return _matcherRubberDefenceMode;
            }
        }

        /// <summary>
        /// Matcher for RubberMode. It is built on the first read that finds its field null.
        /// </summary>
        public static IMatcher<GameEntity> RubberMode
        {
            get
            {
                if (_matcherRubberMode == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.RubberMode);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherRubberMode = matcher;
                }

                return _matcherRubberMode;
            }
        }

        /// <summary>
        /// Matcher for SacrificeCount. ActiveSacrificeTarget is another index.
        /// </summary>
        public static IMatcher<GameEntity> SacrificeCount
        {
            get
            {
                if (_matcherSacrificeCount == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SacrificeCount);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSacrificeCount = matcher;
                }

                return _matcherSacrificeCount;
            }
        }

        /// <summary>
        /// Cached matcher for ScreenBorderFx.
        /// </summary>
        public static IMatcher<GameEntity> ScreenBorderFx
        {
            get
            {
                if (_matcherScreenBorderFx == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ScreenBorderFx);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherScreenBorderFx = matcher;
                }

                return _matcherScreenBorderFx;
            }
        }

        /// <summary>
        /// Matcher for SecondPhaseHpCondition. It is separate from EnteredSecondPhase.
        /// </summary>
        public static IMatcher<GameEntity> SecondPhaseHpCondition
        {
            get
            {
                if (_matcherSecondPhaseHpCondition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SecondPhaseHpCondition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSecondPhaseHpCondition = matcher;
                }

                return _matcherSecondPhaseHpCondition;
            }
        }

        /// <summary>
        /// Matcher for SelfFreezeCount, decided by presence only.
        /// </summary>
        public static IMatcher<GameEntity> SelfFreezeCount
        {
            get
            {
                if (_matcherSelfFreezeCount == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SelfFreezeCount);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSelfFreezeCount = matcher;
                }

                return _matcherSelfFreezeCount;
            }
        }

        /// <summary>
        /// Matcher for ShowStaminaBar. It is distinct from StaminaBar.
        /// </summary>
        public static IMatcher<GameEntity> ShowStaminaBar
        {
            get
            {
                if (_matcherShowStaminaBar == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ShowStaminaBar);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherShowStaminaBar = matcher;
                }

                return _matcherShowStaminaBar;
            }
        }

        /// <summary>
        /// Matcher for ShuffleRoundsStack. StartShuffle and LastShuffledPosition are other indices.
        /// </summary>
        public static IMatcher<GameEntity> ShuffleRoundsStack
        {
            get
            {
                if (_matcherShuffleRoundsStack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ShuffleRoundsStack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherShuffleRoundsStack = matcher;
                }

                return _matcherShuffleRoundsStack;
            }
        }

        /// <summary>
        /// Matcher for Silenced. It is separate from MutedSounds.
        /// </summary>
        public static IMatcher<GameEntity> Silenced
        {
            get
            {
                if (_matcherSilenced == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Silenced);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSilenced = matcher;
                }

                return _matcherSilenced;
            }
        }

        /// <summary>
        /// Cached matcher for SoundFxPath.
        /// </summary>
        public static IMatcher<GameEntity> SoundFxPath
        {
            get
            {
                if (_matcherSoundFxPath == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SoundFxPath);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSoundFxPath = matcher;
                }

                return _matcherSoundFxPath;
            }
        }

        /// <summary>
        /// Matcher for SpawnOnDeathPlayed, built lazily.
        /// </summary>
        public static IMatcher<GameEntity> SpawnOnDeathPlayed
        {
            get
            {
                if (_matcherSpawnOnDeathPlayed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SpawnOnDeathPlayed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSpawnOnDeathPlayed = matcher;
                }

                return _matcherSpawnOnDeathPlayed;
            }
        }

        /// <summary>
        /// Matcher for Spell. SpellId, SpellLink, DodgeSpell and VibranceSpell are separate
        /// indices.
        /// </summary>
        public static IMatcher<GameEntity> Spell
        {
            get
            {
                if (_matcherSpell == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Spell);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSpell = matcher;
                }

                return _matcherSpell;
            }
        }

        /// <summary>
        /// Matcher for SpellId. It does not require Spell.
        /// </summary>
        public static IMatcher<GameEntity> SpellId
        {
            get
            {
                if (_matcherSpellId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSpellId = matcher;
                }

                return _matcherSpellId;
            }
        }

        /// <summary>
        /// Matcher for SpellLink. For example, AllOf(GameMatcher.Spell, GameMatcher.SpellLink)
        /// requires both.
        /// </summary>
        public static IMatcher<GameEntity> SpellLink
        {
            get
            {
                if (_matcherSpellLink == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SpellLink);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSpellLink = matcher;
                }

                return _matcherSpellLink;
            }
        }

        /// <summary>
        /// Matcher for Staggered. It is separate from Stunned.
        /// </summary>
        public static IMatcher<GameEntity> Staggered
        {
            get
            {
                if (_matcherStaggered == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Staggered);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStaggered = matcher;
                }

                return _matcherStaggered;
            }
        }

        /// <summary>
        /// Cached matcher for StaminaBar.
        /// </summary>
        public static IMatcher<GameEntity> StaminaBar
        {
            get
            {
                if (_matcherStaminaBar == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StaminaBar);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStaminaBar = matcher;
                }

                return _matcherStaminaBar;
            }
        }

        /// <summary>
        /// Matcher for StartCasting. It is not implied by Casting.
        /// </summary>
        public static IMatcher<GameEntity> StartCasting
        {
            get
            {
                if (_matcherStartCasting == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartCasting);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartCasting = matcher;
                }

                return _matcherStartCasting;
            }
        }

        /// <summary>
        /// Matcher for StartDefenceMode. An AnyOf with FinishDefenceMode catches entities holding
        /// either.
        /// </summary>
        public static IMatcher<GameEntity> StartDefenceMode
        {
            get
            {
                if (_matcherStartDefenceMode == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartDefenceMode);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartDefenceMode = matcher;
                }

                return _matcherStartDefenceMode;
            }
        }

        /// <summary>
        /// Matcher for StartParryRequest.
        /// </summary>
        public static IMatcher<GameEntity> StartParryRequest
        {
            get
            {
                if (_matcherStartParryRequest == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartParryRequest);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartParryRequest = matcher;
                }

                return _matcherStartParryRequest;
            }
        }

        /// <summary>
        /// Matcher for StartShuffle.
        /// </summary>
        public static IMatcher<GameEntity> StartShuffle
        {
            get
            {
                if (_matcherStartShuffle == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartShuffle);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartShuffle = matcher;
                }

                return _matcherStartShuffle;
            }
        }

        /// <summary>
        /// Matcher for StartingPosition. It is distinct from InstantiatingPosition.
        /// </summary>
        public static IMatcher<GameEntity> StartingPosition
        {
            get
            {
                if (_matcherStartingPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartingPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartingPosition = matcher;
                }

                return _matcherStartingPosition;
            }
        }

        /// <summary>
        /// Matcher for StartingSacrificialAttack.
        /// </summary>
        public static IMatcher<GameEntity> StartingSacrificialAttack
        {
            get
            {
                if (_matcherStartingSacrificialAttack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StartingSacrificialAttack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStartingSacrificialAttack = matcher;
                }

                return _matcherStartingSacrificialAttack;
            }
        }

        /// <summary>
        /// Matcher for StatusDisplay.
        /// </summary>
        public static IMatcher<GameEntity> StatusDisplay
        {
            get
            {
                if (_matcherStatusDisplay == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StatusDisplay);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStatusDisplay = matcher;
                }

                return _matcherStatusDisplay;
            }
        }

        /// <summary>
        /// Matcher for Stopped. It is separate from Paused.
        /// </summary>
        public static IMatcher<GameEntity> Stopped
        {
            get
            {
                if (_matcherStopped == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Stopped);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStopped = matcher;
                }

                return _matcherStopped;
            }
        }

        /// <summary>
        /// Matcher for StrongAttack. It is distinct from StrongShake.
        /// </summary>
        public static IMatcher<GameEntity> StrongAttack
        {
            get
            {
                if (_matcherStrongAttack == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StrongAttack);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStrongAttack = matcher;
                }

                return _matcherStrongAttack;
            }
        }

        /// <summary>
        /// Matcher for StrongShake. It is separate from SuperStrongShake.
        /// </summary>
        public static IMatcher<GameEntity> StrongShake
        {
            get
            {
                if (_matcherStrongShake == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.StrongShake);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStrongShake = matcher;
                }

                return _matcherStrongShake;
            }
        }

        /// <summary>
        /// Matcher for Stunned.
        /// </summary>
        public static IMatcher<GameEntity> Stunned
        {
            get
            {
                if (_matcherStunned == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Stunned);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherStunned = matcher;
                }

                return _matcherStunned;
            }
        }

        /// <summary>
        /// Matcher for Succeeded.
        /// </summary>
        public static IMatcher<GameEntity> Succeeded
        {
            get
            {
                if (_matcherSucceeded == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Succeeded);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSucceeded = matcher;
                }

                return _matcherSucceeded;
            }
        }

        /// <summary>
        /// Matcher for Summon.
        /// </summary>
        public static IMatcher<GameEntity> Summon
        {
            get
            {
                if (_matcherSummon == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Summon);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSummon = matcher;
                }

                return _matcherSummon;
            }
        }

        /// <summary>
        /// Matcher for SuperStrongShake.
        /// </summary>
        public static IMatcher<GameEntity> SuperStrongShake
        {
            get
            {
                if (_matcherSuperStrongShake == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SuperStrongShake);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSuperStrongShake = matcher;
                }

                return _matcherSuperStrongShake;
            }
        }

        /// <summary>
        /// Matcher for SwitchTargetsLeft.
        /// </summary>
        public static IMatcher<GameEntity> SwitchTargetsLeft
        {
            get
            {
                if (_matcherSwitchTargetsLeft == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SwitchTargetsLeft);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSwitchTargetsLeft = matcher;
                }

                return _matcherSwitchTargetsLeft;
            }
        }

        /// <summary>
        /// Matcher for SwitchTargetsRight.
        /// </summary>
        public static IMatcher<GameEntity> SwitchTargetsRight
        {
            get
            {
                if (_matcherSwitchTargetsRight == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.SwitchTargetsRight);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherSwitchTargetsRight = matcher;
                }

                return _matcherSwitchTargetsRight;
            }
        }

        /// <summary>
        /// Matcher for TargetAllyPositions.
        /// </summary>
        public static IMatcher<GameEntity> TargetAllyPositions
        {
            get
            {
                if (_matcherTargetAllyPositions == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TargetAllyPositions);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTargetAllyPositions = matcher;
                }

                return _matcherTargetAllyPositions;
            }
        }

        /// <summary>
        /// Matcher for Target.
        /// </summary>
        public static IMatcher<GameEntity> Target
        {
            get
            {
                if (_matcherTarget == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Target);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTarget = matcher;
                }

                return _matcherTarget;
            }
        }

        /// <summary>
        /// Matcher for ThirdPhaseHpCondition.
        /// </summary>
        public static IMatcher<GameEntity> ThirdPhaseHpCondition
        {
            get
            {
                if (_matcherThirdPhaseHpCondition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ThirdPhaseHpCondition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherThirdPhaseHpCondition = matcher;
                }

                return _matcherThirdPhaseHpCondition;
            }
        }

        /// <summary>
        /// Matcher for TimeSinceLastTick.
        /// </summary>
        public static IMatcher<GameEntity> TimeSinceLastTick
        {
            get
            {
                if (_matcherTimeSinceLastTick == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TimeSinceLastTick);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTimeSinceLastTick = matcher;
                }

                return _matcherTimeSinceLastTick;
            }
        }

        /// <summary>
        /// Matcher for TormentressBoss.
        /// </summary>
        public static IMatcher<GameEntity> TormentressBoss
        {
            get
            {
                if (_matcherTormentressBoss == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TormentressBoss);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTormentressBoss = matcher;
                }

                return _matcherTormentressBoss;
            }
        }

        /// <summary>
        /// Matcher for ToughDamageModifier.
        /// </summary>
        public static IMatcher<GameEntity> ToughDamageModifier
        {
            get
            {
                if (_matcherToughDamageModifier == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ToughDamageModifier);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherToughDamageModifier = matcher;
                }

                return _matcherToughDamageModifier;
            }
        }

        /// <summary>
        /// Matcher for Toughness.
        /// </summary>
        public static IMatcher<GameEntity> Toughness
        {
            get
            {
                if (_matcherToughness == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Toughness);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherToughness = matcher;
                }

                return _matcherToughness;
            }
        }

        /// <summary>
        /// Matcher for Transform.
        /// </summary>
        public static IMatcher<GameEntity> Transform
        {
            get
            {
                if (_matcherTransform == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Transform);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTransform = matcher;
                }

                return _matcherTransform;
            }
        }

        /// <summary>
        /// Matcher for Transformed.
        /// </summary>
        public static IMatcher<GameEntity> Transformed
        {
            get
            {
                if (_matcherTransformed == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Transformed);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTransformed = matcher;
                }

                return _matcherTransformed;
            }
        }

        /// <summary>
        /// Matcher for Transforming.
        /// </summary>
        public static IMatcher<GameEntity> Transforming
        {
            get
            {
                if (_matcherTransforming == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Transforming);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTransforming = matcher;
                }

                return _matcherTransforming;
            }
        }

        /// <summary>
        /// Matcher for TransfusingHealth.
        /// </summary>
        public static IMatcher<GameEntity> TransfusingHealth
        {
            get
            {
                if (_matcherTransfusingHealth == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TransfusingHealth);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTransfusingHealth = matcher;
                }

                return _matcherTransfusingHealth;
            }
        }

        /// <summary>
        /// Matcher for TransfusionCapHpPercents.
        /// </summary>
        public static IMatcher<GameEntity> TransfusionCapHpPercents
        {
            get
            {
                if (_matcherTransfusionCapHpPercents == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TransfusionCapHpPercents);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTransfusionCapHpPercents = matcher;
                }

                return _matcherTransfusionCapHpPercents;
            }
        }

        /// <summary>
        /// Matcher for TutorialDummy.
        /// </summary>
        public static IMatcher<GameEntity> TutorialDummy
        {
            get
            {
                if (_matcherTutorialDummy == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TutorialDummy);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTutorialDummy = matcher;
                }

                return _matcherTutorialDummy;
            }
        }

        /// <summary>
        /// Matcher for TutorialTipsLanguageRefresh.
        /// </summary>
        public static IMatcher<GameEntity> TutorialTipsLanguageRefresh
        {
            get
            {
                if (_matcherTutorialTipsLanguageRefresh == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.TutorialTipsLanguageRefresh);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherTutorialTipsLanguageRefresh = matcher;
                }

                return _matcherTutorialTipsLanguageRefresh;
            }
        }

        /// <summary>
        /// Matcher for UnderFireBurst.
        /// </summary>
        public static IMatcher<GameEntity> UnderFireBurst
        {
            get
            {
                if (_matcherUnderFireBurst == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.UnderFireBurst);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherUnderFireBurst = matcher;
                }

                return _matcherUnderFireBurst;
            }
        }

        /// <summary>
        /// Matcher for UnderIceBurst.
        /// </summary>
        public static IMatcher<GameEntity> UnderIceBurst
        {
            get
            {
                if (_matcherUnderIceBurst == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.UnderIceBurst);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherUnderIceBurst = matcher;
                }

                return _matcherUnderIceBurst;
            }
        }

        /// <summary>
        /// Matcher for UnderPoisonBurst.
        /// </summary>
        public static IMatcher<GameEntity> UnderPoisonBurst
        {
            get
            {
                if (_matcherUnderPoisonBurst == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.UnderPoisonBurst);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherUnderPoisonBurst = matcher;
                }

                return _matcherUnderPoisonBurst;
            }
        }

        /// <summary>
        /// Matcher for UnlockTargets.
        /// </summary>
        public static IMatcher<GameEntity> UnlockTargets
        {
            get
            {
                if (_matcherUnlockTargets == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.UnlockTargets);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherUnlockTargets = matcher;
                }

                return _matcherUnlockTargets;
            }
        }

        /// <summary>
        /// Matcher for Unskippable.
        /// </summary>
        public static IMatcher<GameEntity> Unskippable
        {
            get
            {
                if (_matcherUnskippable == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.Unskippable);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherUnskippable = matcher;
                }

                return _matcherUnskippable;
            }
        }

        /// <summary>
        /// Matcher for ValueHidden.
        /// </summary>
        public static IMatcher<GameEntity> ValueHidden
        {
            get
            {
                if (_matcherValueHidden == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.ValueHidden);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherValueHidden = matcher;
                }

                return _matcherValueHidden;
            }
        }

        /// <summary>
        /// Matcher for VesselRaven.
        /// </summary>
        public static IMatcher<GameEntity> VesselRaven
        {
            get
            {
                if (_matcherVesselRaven == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.VesselRaven);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherVesselRaven = matcher;
                }

                return _matcherVesselRaven;
            }
        }

        /// <summary>
        /// Matcher for VibranceSpell.
        /// </summary>
        public static IMatcher<GameEntity> VibranceSpell
        {
            get
            {
                if (_matcherVibranceSpell == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.VibranceSpell);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherVibranceSpell = matcher;
                }

                return _matcherVibranceSpell;
            }
        }

        /// <summary>
        /// Matcher for WaitingSetup.
        /// </summary>
        public static IMatcher<GameEntity> WaitingSetup
        {
            get
            {
                if (_matcherWaitingSetup == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.WaitingSetup);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherWaitingSetup = matcher;
                }

                return _matcherWaitingSetup;
            }
        }

        /// <summary>
        /// Matcher for WatchingSkillId.
        /// </summary>
        public static IMatcher<GameEntity> WatchingSkillId
        {
            get
            {
                if (_matcherWatchingSkillId == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.WatchingSkillId);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherWatchingSkillId = matcher;
                }

                return _matcherWatchingSkillId;
            }
        }

        /// <summary>
        /// Matcher for WorldPosition.
        /// </summary>
        public static IMatcher<GameEntity> WorldPosition
        {
            get
            {
                if (_matcherWorldPosition == null)
                {
                    var matcher = (Matcher<GameEntity>) Matcher<GameEntity>.AllOf(GameComponentsLookup.WorldPosition);
                    matcher.componentNames = GameComponentsLookup.componentNames;
                    _matcherWorldPosition = matcher;
                }

                return _matcherWorldPosition;
            }
        }

        /// <summary>
        /// Builds a new all-of matcher from raw component indices on each call. Nothing here caches
        /// the result or attaches componentNames, so it carries no name table. For example,
        /// AllOf(GameComponentsLookup.Boss, GameComponentsLookup.Stunned) matches entities holding
        /// both components.
        /// </summary>
        public static IAllOfMatcher<GameEntity> AllOf(params int[] indices)
        {
            return Matcher<GameEntity>.AllOf(indices);
        }

        /// <summary>
        /// Merges matchers such as GameMatcher.Hero and GameMatcher.Paused into one new all-of
        /// matcher. The cached inputs are only read, and their backing fields are not replaced, so
        /// the properties keep returning the same one-index instances. Callers that need the merged
        /// matcher repeatedly should keep the result.
        /// </summary>
        public static IAllOfMatcher<GameEntity> AllOf(params IMatcher<GameEntity>[] matchers)
        {
            return Matcher<GameEntity>.AllOf(matchers);
        }

        /// <summary>
        /// Returns a new any-of matcher over raw indices; an entity qualifies if it holds at least
        /// one of them. Like the int overload of AllOf, it gets no componentNames here. For
        /// example, passing the indices for Killed and Destructed selects entities holding either
        /// component.
        /// </summary>
        public static IAnyOfMatcher<GameEntity> AnyOf(params int[] indices)
        {
            return Matcher<GameEntity>.AnyOf(indices);
        }

        /// <summary>
        /// Combines cached matchers with OR. For example, AnyOf(GameMatcher.UnderFireBurst,
        /// GameMatcher.UnderIceBurst, GameMatcher.UnderPoisonBurst) selects entities carrying any
        /// of those three components. The result is built new on each call and nothing here caches
        /// it, so callers that need it repeatedly should keep it.
        /// </summary>
        public static IAnyOfMatcher<GameEntity> AnyOf(params IMatcher<GameEntity>[] matchers)
        {
            return Matcher<GameEntity>.AnyOf(matchers);
        }
    }
