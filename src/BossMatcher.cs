public sealed partial class BossMatcher {

    /// <summary>
    /// Backing cache for the property below. It starts null and is filled on the first read, and
    /// nothing here resets it, so after that it always holds the same matcher.
    /// </summary>
    static Entitas.IMatcher<BossEntity> _matcherBossActiveElementListener;

    /// <summary>
    /// Matches entities that own the BossActiveElementListener component. It is built lazily, and
    /// every matcher property below repeats this build-once, reuse-afterwards pattern with a
    /// different component index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BossActiveElementListener {
        get {
            // Only the first read takes this branch. Later reads go straight to the return, so
            // building the matcher costs something only once.
            if (_matcherBossActiveElementListener == null) {
                // Matcher.AllOf returns an interface type. The cast to the concrete Matcher is
                // what exposes the componentNames field that the next line sets.
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BossActiveElementListener);
                // The shared name table lets the matcher's string form show component names
                // instead of bare indices, which keeps log and debugger output readable.
                matcher.componentNames = BossComponentsLookup.componentNames;
                // The field is assigned only after the names are attached, so the cached instance
                // handed out later always carries them.
                _matcherBossActiveElementListener = matcher;
            }

            return _matcherBossActiveElementListener;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherActivateFieldsAbility;

    /// <summary>
    /// Cached matcher for entities holding ActivateFieldsAbility. It is created on the first read
    /// and the same object is returned on every read after that.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ActivateFieldsAbility {
        get {
            if (_matcherActivateFieldsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ActivateFieldsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherActivateFieldsAbility = matcher;
            }

            return _matcherActivateFieldsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCannonballRepelBuffZone;

    /// <summary>
    /// Matches any BossEntity that has CannonballRepelBuffZone, whatever other components it
    /// carries. The instance is built once and then shared by all callers.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CannonballRepelBuffZone {
        get {
            if (_matcherCannonballRepelBuffZone == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CannonballRepelBuffZone);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCannonballRepelBuffZone = matcher;
            }

            return _matcherCannonballRepelBuffZone;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCannonballRepelBuffZoneSpawnWatcher;

    /// <summary>
    /// Single-index all-of matcher keyed by
    /// BossComponentsLookup.CannonballRepelBuffZoneSpawnWatcher. Because it is stored in the static
    /// field, every caller gets the identical object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CannonballRepelBuffZoneSpawnWatcher {
        get {
            if (_matcherCannonballRepelBuffZoneSpawnWatcher == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CannonballRepelBuffZoneSpawnWatcher);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCannonballRepelBuffZoneSpawnWatcher = matcher;
            }

            return _matcherCannonballRepelBuffZoneSpawnWatcher;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherGhostShip;

    /// <summary>
    /// An entity qualifies here only by owning GhostShip. The cached object carries the shared name
    /// table, so its text form names the component rather than printing an index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> GhostShip {
        get {
            if (_matcherGhostShip == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.GhostShip);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherGhostShip = matcher;
            }

            return _matcherGhostShip;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherGhostShipAbility;

    /// <summary>
    /// Same lazy pattern for GhostShipAbility. The null check builds the matcher once, and later
    /// reads allocate nothing.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> GhostShipAbility {
        get {
            if (_matcherGhostShipAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.GhostShipAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherGhostShipAbility = matcher;
            }

            return _matcherGhostShipAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherGhostShipDestroyed;

    /// <summary>
    /// Matches holders of GhostShipDestroyed. To also require another component, pass this matcher
    /// together with another one to AllOf(matchers) at the end of the class.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> GhostShipDestroyed {
        get {
            if (_matcherGhostShipDestroyed == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.GhostShipDestroyed);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherGhostShipDestroyed = matcher;
            }

            return _matcherGhostShipDestroyed;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherHeroFightPosition;

    /// <summary>
    /// Cached all-of matcher over the single HeroFightPosition index. It is created on first access
    /// and reused unchanged afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> HeroFightPosition {
        get {
            if (_matcherHeroFightPosition == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.HeroFightPosition);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherHeroFightPosition = matcher;
            }

            return _matcherHeroFightPosition;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherShrapnelShotAbility;

    /// <summary>
    /// Matches entities owning ShrapnelShotAbility regardless of their other components. It is
    /// built once, then returned as the same shared instance.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ShrapnelShotAbility {
        get {
            if (_matcherShrapnelShotAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ShrapnelShotAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherShrapnelShotAbility = matcher;
            }

            return _matcherShrapnelShotAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherArtifactDurability;

    /// <summary>
    /// Lazily built matcher for ArtifactDurability. The first getter call constructs it and names
    /// it, and later calls return the stored object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ArtifactDurability {
        get {
            if (_matcherArtifactDurability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ArtifactDurability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherArtifactDurability = matcher;
            }

            return _matcherArtifactDurability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherArtifactDurabilityStep;

    /// <summary>
    /// Single-component matcher for ArtifactDurabilityStep. It is independent of the
    /// ArtifactDurability matcher above, so an entity can match either one without the other.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ArtifactDurabilityStep {
        get {
            if (_matcherArtifactDurabilityStep == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ArtifactDurabilityStep);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherArtifactDurabilityStep = matcher;
            }

            return _matcherArtifactDurabilityStep;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherArtifactId;

    /// <summary>
    /// Returns the shared matcher for ArtifactId, creating it on the first read. Names are attached
    /// before caching so its text form lists component names.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ArtifactId {
        get {
            if (_matcherArtifactId == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ArtifactId);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherArtifactId = matcher;
            }

            return _matcherArtifactId;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAutoParryArtifact;

    /// <summary>
    /// Matches any BossEntity carrying AutoParryArtifact. The static cache means repeated requests
    /// hand back one object instead of building new ones.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AutoParryArtifact {
        get {
            if (_matcherAutoParryArtifact == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AutoParryArtifact);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAutoParryArtifact = matcher;
            }

            return _matcherAutoParryArtifact;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBroken;

    /// <summary>
    /// All-of matcher over the Broken index alone. It is built on the first read and kept in the
    /// field for every later caller.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Broken {
        get {
            if (_matcherBroken == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Broken);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBroken = matcher;
            }

            return _matcherBroken;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCrystalSwordArtifact;

    /// <summary>
    /// Cached matcher for CrystalSwordArtifact. Only owning that one component is needed to match,
    /// and the instance is reused after the first read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CrystalSwordArtifact {
        get {
            if (_matcherCrystalSwordArtifact == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CrystalSwordArtifact);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCrystalSwordArtifact = matcher;
            }

            return _matcherCrystalSwordArtifact;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherElementResistanceArtifact;

    /// <summary>
    /// Matches holders of ElementResistanceArtifact. It follows the same null-check, build, name
    /// and store sequence as the first property in the class.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ElementResistanceArtifact {
        get {
            if (_matcherElementResistanceArtifact == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ElementResistanceArtifact);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherElementResistanceArtifact = matcher;
            }

            return _matcherElementResistanceArtifact;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherFirstHeroArtifact;

    /// <summary>
    /// Lazily created matcher keyed by BossComponentsLookup.FirstHeroArtifact. After the first read
    /// every caller receives the same stored object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> FirstHeroArtifact {
        get {
            if (_matcherFirstHeroArtifact == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.FirstHeroArtifact);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherFirstHeroArtifact = matcher;
            }

            return _matcherFirstHeroArtifact;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherFistHeroParryHintRequest;

    /// <summary>
    /// Matches entities owning FistHeroParryHintRequest, with the name kept exactly as the lookup
    /// spells it. It is built once and then reused.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> FistHeroParryHintRequest {
        get {
            if (_matcherFistHeroParryHintRequest == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.FistHeroParryHintRequest);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherFistHeroParryHintRequest = matcher;
            }

            return _matcherFistHeroParryHintRequest;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherResolving;

    /// <summary>
    /// Single-index matcher for Resolving. Entities match on that component alone, and later reads
    /// return the cached instance unchanged.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Resolving {
        get {
            if (_matcherResolving == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Resolving);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherResolving = matcher;
            }

            return _matcherResolving;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherRolledValue;

    /// <summary>
    /// Cached all-of matcher for RolledValue. The first read constructs it and attaches component
    /// names, and every later read skips construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> RolledValue {
        get {
            if (_matcherRolledValue == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.RolledValue);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherRolledValue = matcher;
            }

            return _matcherRolledValue;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSolution;

    /// <summary>
    /// Matches any entity with Solution, whatever else it holds. The matcher object is created once
    /// and shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Solution {
        get {
            if (_matcherSolution == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Solution);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSolution = matcher;
            }

            return _matcherSolution;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSolutionResolveAbility;

    /// <summary>
    /// Lazy matcher for SolutionResolveAbility. It is separate from the Solution matcher above, so
    /// combining the two needs AllOf(matchers) at the end of the class.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SolutionResolveAbility {
        get {
            if (_matcherSolutionResolveAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SolutionResolveAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSolutionResolveAbility = matcher;
            }

            return _matcherSolutionResolveAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherUnfairDiceConfig;

    /// <summary>
    /// Returns the shared matcher for UnfairDiceConfig, building and naming it only when the field
    /// is still null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> UnfairDiceConfig {
        get {
            if (_matcherUnfairDiceConfig == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.UnfairDiceConfig);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherUnfairDiceConfig = matcher;
            }

            return _matcherUnfairDiceConfig;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherLeechPrinceBeamedAttacksAbility;

    /// <summary>
    /// Matches holders of LeechPrinceBeamedAttacksAbility. The stored instance is reused, so later
    /// reads do no allocation.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> LeechPrinceBeamedAttacksAbility {
        get {
            if (_matcherLeechPrinceBeamedAttacksAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.LeechPrinceBeamedAttacksAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherLeechPrinceBeamedAttacksAbility = matcher;
            }

            return _matcherLeechPrinceBeamedAttacksAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherActiveElement;

    /// <summary>
    /// Cached single-component matcher for ActiveElement. It is distinct from the
    /// BossActiveElementListener matcher at the top, which keys on a different lookup entry.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ActiveElement {
        get {
            if (_matcherActiveElement == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ActiveElement);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherActiveElement = matcher;
            }

            return _matcherActiveElement;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBasicDamageEffectCounter;

    /// <summary>
    /// All-of matcher on BasicDamageEffectCounter alone. It is built once on demand and kept in the
    /// static field afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BasicDamageEffectCounter {
        get {
            if (_matcherBasicDamageEffectCounter == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BasicDamageEffectCounter);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBasicDamageEffectCounter = matcher;
            }

            return _matcherBasicDamageEffectCounter;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBasicStatusCounter;

    /// <summary>
    /// Matches entities owning BasicStatusCounter. The first read creates and names the matcher,
    /// and later reads return it as is.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BasicStatusCounter {
        get {
            if (_matcherBasicStatusCounter == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BasicStatusCounter);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBasicStatusCounter = matcher;
            }

            return _matcherBasicStatusCounter;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCounterSpellAbility;

    /// <summary>
    /// Lazily built matcher for CounterSpellAbility. An entity matches on owning that component,
    /// whatever its other components.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CounterSpellAbility {
        get {
            if (_matcherCounterSpellAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CounterSpellAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCounterSpellAbility = matcher;
            }

            return _matcherCounterSpellAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCounterSpellGuardPrefab;

    /// <summary>
    /// Cached matcher for CounterSpellGuardPrefab. It is constructed on the first property read and
    /// shared by every caller after that.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CounterSpellGuardPrefab {
        get {
            if (_matcherCounterSpellGuardPrefab == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CounterSpellGuardPrefab);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCounterSpellGuardPrefab = matcher;
            }

            return _matcherCounterSpellGuardPrefab;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCounterSpellGuardSpawnPoints;

    /// <summary>
    /// Matches holders of CounterSpellGuardSpawnPoints. Only this one index is required, and the
    /// object is reused after creation.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CounterSpellGuardSpawnPoints {
        get {
            if (_matcherCounterSpellGuardSpawnPoints == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CounterSpellGuardSpawnPoints);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCounterSpellGuardSpawnPoints = matcher;
            }

            return _matcherCounterSpellGuardSpawnPoints;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCrowStormAbility;

    /// <summary>
    /// Single-index matcher for CrowStormAbility. It follows the same build-once cache as the
    /// properties above it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CrowStormAbility {
        get {
            if (_matcherCrowStormAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CrowStormAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCrowStormAbility = matcher;
            }

            return _matcherCrowStormAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEndCrowStormRequest;

    /// <summary>
    /// Returns the cached matcher for EndCrowStormRequest, creating it on first use with the shared
    /// component names attached.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> EndCrowStormRequest {
        get {
            if (_matcherEndCrowStormRequest == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.EndCrowStormRequest);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEndCrowStormRequest = matcher;
            }

            return _matcherEndCrowStormRequest;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherLightningProcMax;

    /// <summary>
    /// Matches entities that own LightningProcMax. It checks only that index, so to require both
    /// proc bounds combine it with the LightningProcMin matcher through AllOf(matchers).
    /// </summary>
    public static Entitas.IMatcher<BossEntity> LightningProcMax {
        get {
            if (_matcherLightningProcMax == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.LightningProcMax);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherLightningProcMax = matcher;
            }

            return _matcherLightningProcMax;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherLightningProcMin;

    /// <summary>
    /// Cached all-of matcher for LightningProcMin. It is built when first read and returned
    /// unchanged on later reads.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> LightningProcMin {
        get {
            if (_matcherLightningProcMin == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.LightningProcMin);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherLightningProcMin = matcher;
            }

            return _matcherLightningProcMin;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherLightningSpawners;

    /// <summary>
    /// Matches any BossEntity with LightningSpawners. The instance lives in the static field after
    /// the first read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> LightningSpawners {
        get {
            if (_matcherLightningSpawners == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.LightningSpawners);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherLightningSpawners = matcher;
            }

            return _matcherLightningSpawners;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherMirrorInstantEffectCounters;

    /// <summary>
    /// Lazy matcher keyed by BossComponentsLookup.MirrorInstantEffectCounters. It is created once
    /// and then shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> MirrorInstantEffectCounters {
        get {
            if (_matcherMirrorInstantEffectCounters == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.MirrorInstantEffectCounters);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherMirrorInstantEffectCounters = matcher;
            }

            return _matcherMirrorInstantEffectCounters;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherMirrorStatusCounters;

    /// <summary>
    /// Matches holders of MirrorStatusCounters regardless of other components. Later reads return
    /// the stored matcher without rebuilding it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> MirrorStatusCounters {
        get {
            if (_matcherMirrorStatusCounters == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.MirrorStatusCounters);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherMirrorStatusCounters = matcher;
            }

            return _matcherMirrorStatusCounters;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCooldown;

    /// <summary>
    /// Cached matcher for Cooldown alone. It does not also require CooldownDuration, CooldownLeft
    /// or CooldownUp; combine matchers with AllOf(matchers) when several are needed.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Cooldown {
        get {
            if (_matcherCooldown == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Cooldown);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCooldown = matcher;
            }

            return _matcherCooldown;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCooldownDuration;

    /// <summary>
    /// Single-component matcher for CooldownDuration. It is built on the first read and reused
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CooldownDuration {
        get {
            if (_matcherCooldownDuration == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CooldownDuration);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCooldownDuration = matcher;
            }

            return _matcherCooldownDuration;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCooldownLeft;

    /// <summary>
    /// Matches entities owning CooldownLeft. The getter constructs and names it once, and every
    /// later call returns the same object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CooldownLeft {
        get {
            if (_matcherCooldownLeft == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CooldownLeft);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCooldownLeft = matcher;
            }

            return _matcherCooldownLeft;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCooldownUp;

    /// <summary>
    /// Lazily created all-of matcher for CooldownUp. The null check ensures only the first read
    /// builds it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CooldownUp {
        get {
            if (_matcherCooldownUp == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CooldownUp);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCooldownUp = matcher;
            }

            return _matcherCooldownUp;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDelay;

    /// <summary>
    /// Matches holders of Delay. Owning that one component is enough, and the matcher is cached
    /// after its first construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Delay {
        get {
            if (_matcherDelay == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Delay);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDelay = matcher;
            }

            return _matcherDelay;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDelayDuration;

    /// <summary>
    /// Cached matcher for DelayDuration. It is independent of the Delay matcher above, so an entity
    /// can match one and not the other.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DelayDuration {
        get {
            if (_matcherDelayDuration == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DelayDuration);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDelayDuration = matcher;
            }

            return _matcherDelayDuration;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDelayedAction;

    /// <summary>
    /// Returns the shared matcher for DelayedAction, creating it when the backing field is still
    /// null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DelayedAction {
        get {
            if (_matcherDelayedAction == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DelayedAction);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDelayedAction = matcher;
            }

            return _matcherDelayedAction;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherFrameDelay;

    /// <summary>
    /// Matches any entity with FrameDelay. The instance is built once with component names attached
    /// and then reused.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> FrameDelay {
        get {
            if (_matcherFrameDelay == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.FrameDelay);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherFrameDelay = matcher;
            }

            return _matcherFrameDelay;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherPromiseHandle;

    /// <summary>
    /// Single-index matcher for PromiseHandle. Callers after the first receive the stored object
    /// rather than a new one.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> PromiseHandle {
        get {
            if (_matcherPromiseHandle == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.PromiseHandle);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherPromiseHandle = matcher;
            }

            return _matcherPromiseHandle;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDestroyTimer;

    /// <summary>
    /// Lazy all-of matcher on DestroyTimer. It is constructed on demand and kept for every later
    /// read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DestroyTimer {
        get {
            if (_matcherDestroyTimer == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DestroyTimer);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDestroyTimer = matcher;
            }

            return _matcherDestroyTimer;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAbility;

    /// <summary>
    /// Matches entities that own the component registered as Ability. This is only that one index,
    /// not every component whose name ends in Ability.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Ability {
        get {
            if (_matcherAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAbility = matcher;
            }

            return _matcherAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherActiveAbility;

    /// <summary>
    /// Cached matcher for ActiveAbility. It is separate from the Ability matcher above; to require
    /// both, merge the two with AllOf(matchers).
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ActiveAbility {
        get {
            if (_matcherActiveAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ActiveAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherActiveAbility = matcher;
            }

            return _matcherActiveAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherParallel;

    /// <summary>
    /// Matches holders of Parallel whatever else they carry. It is built on the first read and
    /// shared afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Parallel {
        get {
            if (_matcherParallel == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Parallel);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherParallel = matcher;
            }

            return _matcherParallel;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherReady;

    /// <summary>
    /// Single-component matcher for Ready. The first access builds and names it, and later accesses
    /// return it directly.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Ready {
        get {
            if (_matcherReady == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Ready);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherReady = matcher;
            }

            return _matcherReady;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSequencePause;

    /// <summary>
    /// Returns the cached matcher for SequencePause, which is created only while the field is null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SequencePause {
        get {
            if (_matcherSequencePause == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SequencePause);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSequencePause = matcher;
            }

            return _matcherSequencePause;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBossDependant;

    /// <summary>
    /// Matches any BossEntity owning BossDependant. The static cache makes repeated reads return
    /// one instance.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BossDependant {
        get {
            if (_matcherBossDependant == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BossDependant);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBossDependant = matcher;
            }

            return _matcherBossDependant;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBossSpellObject;

    /// <summary>
    /// Lazily built all-of matcher for BossSpellObject. It is reused unchanged after the first
    /// read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BossSpellObject {
        get {
            if (_matcherBossSpellObject == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BossSpellObject);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBossSpellObject = matcher;
            }

            return _matcherBossSpellObject;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDropBombsAbility;

    /// <summary>
    /// Matches entities with DropBombsAbility. The matcher object is constructed once and then
    /// handed to every caller.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DropBombsAbility {
        get {
            if (_matcherDropBombsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DropBombsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDropBombsAbility = matcher;
            }

            return _matcherDropBombsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherHangedObjectsAbility;

    /// <summary>
    /// Cached matcher on the HangedObjectsAbility index, with the name kept as spelled. The same
    /// build-once sequence applies.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> HangedObjectsAbility {
        get {
            if (_matcherHangedObjectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.HangedObjectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherHangedObjectsAbility = matcher;
            }

            return _matcherHangedObjectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAbilityCustomData;

    /// <summary>
    /// Single-index matcher for AbilityCustomData. The first read creates it, and later reads skip
    /// construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AbilityCustomData {
        get {
            if (_matcherAbilityCustomData == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AbilityCustomData);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAbilityCustomData = matcher;
            }

            return _matcherAbilityCustomData;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherActive;

    /// <summary>
    /// Matches holders of Active. It checks that index only, separate from ActiveAbility and
    /// ActiveElement, and is cached after the first build.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Active {
        get {
            if (_matcherActive == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Active);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherActive = matcher;
            }

            return _matcherActive;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyApplyEffectOnAbility;

    /// <summary>
    /// Returns the shared matcher for AllyApplyEffectOnAbility, building and naming it on the first
    /// read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyApplyEffectOnAbility {
        get {
            if (_matcherAllyApplyEffectOnAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyApplyEffectOnAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyApplyEffectOnAbility = matcher;
            }

            return _matcherAllyApplyEffectOnAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyAttackAbility;

    /// <summary>
    /// Matches entities owning AllyAttackAbility. Other components do not affect the match, and the
    /// instance is reused.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyAttackAbility {
        get {
            if (_matcherAllyAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyAttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyAttackAbility = matcher;
            }

            return _matcherAllyAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyCastForDurationAbility;

    /// <summary>
    /// Lazy all-of matcher for AllyCastForDurationAbility. It is stored in the static field once
    /// built.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyCastForDurationAbility {
        get {
            if (_matcherAllyCastForDurationAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyCastForDurationAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyCastForDurationAbility = matcher;
            }

            return _matcherAllyCastForDurationAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyEndCast;

    /// <summary>
    /// Cached matcher for AllyEndCast. It is independent of AllyStartCast further down; each checks
    /// its own single index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyEndCast {
        get {
            if (_matcherAllyEndCast == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyEndCast);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyEndCast = matcher;
            }

            return _matcherAllyEndCast;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyEndEmitEffectsAbility;

    /// <summary>
    /// Matches holders of AllyEndEmitEffectsAbility. It is constructed once, then returned on every
    /// later read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyEndEmitEffectsAbility {
        get {
            if (_matcherAllyEndEmitEffectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyEndEmitEffectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyEndEmitEffectsAbility = matcher;
            }

            return _matcherAllyEndEmitEffectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyPlayAbility;

    /// <summary>
    /// Single-component matcher for AllyPlayAbility. The null check keeps construction to the first
    /// access.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyPlayAbility {
        get {
            if (_matcherAllyPlayAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyPlayAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyPlayAbility = matcher;
            }

            return _matcherAllyPlayAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyPosition;

    /// <summary>
    /// Matches entities with AllyPosition. It is separate from the AllyPositions matcher that
    /// follows, which keys on a different lookup entry.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyPosition {
        get {
            if (_matcherAllyPosition == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyPosition);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyPosition = matcher;
            }

            return _matcherAllyPosition;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyPositions;

    /// <summary>
    /// Cached matcher for AllyPositions. It is built on first read with component names attached
    /// and reused afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyPositions {
        get {
            if (_matcherAllyPositions == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyPositions);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyPositions = matcher;
            }

            return _matcherAllyPositions;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllySpawnAbility;

    /// <summary>
    /// Returns the shared matcher for AllySpawnAbility, which is created only when the field is
    /// still null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllySpawnAbility {
        get {
            if (_matcherAllySpawnAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllySpawnAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllySpawnAbility = matcher;
            }

            return _matcherAllySpawnAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyStartCast;

    /// <summary>
    /// Matches holders of AllyStartCast regardless of their other components. Later reads return
    /// the stored instance.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyStartCast {
        get {
            if (_matcherAllyStartCast == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyStartCast);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyStartCast = matcher;
            }

            return _matcherAllyStartCast;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyStartEmitEffectsAbility;

    /// <summary>
    /// Lazy single-index matcher for AllyStartEmitEffectsAbility. Every caller after the first gets
    /// the same object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyStartEmitEffectsAbility {
        get {
            if (_matcherAllyStartEmitEffectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyStartEmitEffectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyStartEmitEffectsAbility = matcher;
            }

            return _matcherAllyStartEmitEffectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllySummonAbility;

    /// <summary>
    /// Matches any entity owning AllySummonAbility. The matcher is built once and kept in the
    /// static field.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllySummonAbility {
        get {
            if (_matcherAllySummonAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllySummonAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllySummonAbility = matcher;
            }

            return _matcherAllySummonAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAllyThrowCustomProjectileAbility;

    /// <summary>
    /// Cached all-of matcher for AllyThrowCustomProjectileAbility. It is created on demand, named,
    /// then shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AllyThrowCustomProjectileAbility {
        get {
            if (_matcherAllyThrowCustomProjectileAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AllyThrowCustomProjectileAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAllyThrowCustomProjectileAbility = matcher;
            }

            return _matcherAllyThrowCustomProjectileAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherApplyEffectAbility;

    /// <summary>
    /// Matches entities with ApplyEffectAbility. It checks that index alone and is reused after its
    /// first construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ApplyEffectAbility {
        get {
            if (_matcherApplyEffectAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ApplyEffectAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherApplyEffectAbility = matcher;
            }

            return _matcherApplyEffectAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherApplyEffectOnAbility;

    /// <summary>
    /// Single-component matcher for ApplyEffectOnAbility. It is distinct from the Ally variant
    /// above, which uses its own lookup entry.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ApplyEffectOnAbility {
        get {
            if (_matcherApplyEffectOnAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ApplyEffectOnAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherApplyEffectOnAbility = matcher;
            }

            return _matcherApplyEffectOnAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherApplyEffectOnCastPointAbility;

    /// <summary>
    /// Returns the cached matcher for ApplyEffectOnCastPointAbility, building it on the first read
    /// only.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ApplyEffectOnCastPointAbility {
        get {
            if (_matcherApplyEffectOnCastPointAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ApplyEffectOnCastPointAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherApplyEffectOnCastPointAbility = matcher;
            }

            return _matcherApplyEffectOnCastPointAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherApplyEffectTarget;

    /// <summary>
    /// Matches holders of ApplyEffectTarget. The object is constructed once with names and handed
    /// out unchanged afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ApplyEffectTarget {
        get {
            if (_matcherApplyEffectTarget == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ApplyEffectTarget);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherApplyEffectTarget = matcher;
            }

            return _matcherApplyEffectTarget;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAttackAbility;

    /// <summary>
    /// Lazy all-of matcher for AttackAbility. Later reads take the fast path straight to the stored
    /// field.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AttackAbility {
        get {
            if (_matcherAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAttackAbility = matcher;
            }

            return _matcherAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBulletPrefab;

    /// <summary>
    /// Matches entities owning BulletPrefab whatever else they hold. It is built once and then
    /// shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BulletPrefab {
        get {
            if (_matcherBulletPrefab == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BulletPrefab);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBulletPrefab = matcher;
            }

            return _matcherBulletPrefab;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCastForDurationAbility;

    /// <summary>
    /// Cached matcher for CastForDurationAbility. The first access creates it, and later accesses
    /// reuse it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CastForDurationAbility {
        get {
            if (_matcherCastForDurationAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CastForDurationAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCastForDurationAbility = matcher;
            }

            return _matcherCastForDurationAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCastIndex;

    /// <summary>
    /// Single-index matcher for CastIndex. It is separate from the Index matcher below, which keys
    /// on its own lookup entry.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CastIndex {
        get {
            if (_matcherCastIndex == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CastIndex);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCastIndex = matcher;
            }

            return _matcherCastIndex;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherChanneledBeamAbility;

    /// <summary>
    /// Matches any entity with ChanneledBeamAbility. The static cache means only one instance is
    /// ever built here.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ChanneledBeamAbility {
        get {
            if (_matcherChanneledBeamAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ChanneledBeamAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherChanneledBeamAbility = matcher;
            }

            return _matcherChanneledBeamAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack1Ability;

    /// <summary>
    /// Cached matcher for DirectedAttack1Ability. The numbered DirectedAttack matchers that follow
    /// are each built and cached separately in the same way.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack1Ability {
        get {
            if (_matcherDirectedAttack1Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack1Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack1Ability = matcher;
            }

            return _matcherDirectedAttack1Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack2Ability;

    /// <summary>
    /// Matches holders of DirectedAttack2Ability. It is lazily constructed, and owning the other
    /// numbered components does not matter.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack2Ability {
        get {
            if (_matcherDirectedAttack2Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack2Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack2Ability = matcher;
            }

            return _matcherDirectedAttack2Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack3Ability;

    /// <summary>
    /// Single-component matcher for DirectedAttack3Ability. It is built on first read and reused
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack3Ability {
        get {
            if (_matcherDirectedAttack3Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack3Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack3Ability = matcher;
            }

            return _matcherDirectedAttack3Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack4Ability;

    /// <summary>
    /// Returns the shared matcher for DirectedAttack4Ability, which is created only while its field
    /// is null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack4Ability {
        get {
            if (_matcherDirectedAttack4Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack4Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack4Ability = matcher;
            }

            return _matcherDirectedAttack4Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack5Ability;

    /// <summary>
    /// Matches entities owning DirectedAttack5Ability. The instance is cached after construction
    /// like its numbered siblings.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack5Ability {
        get {
            if (_matcherDirectedAttack5Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack5Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack5Ability = matcher;
            }

            return _matcherDirectedAttack5Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttack6Ability;

    /// <summary>
    /// Lazy all-of matcher for DirectedAttack6Ability. It is stored in its own static field and
    /// handed out unchanged.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttack6Ability {
        get {
            if (_matcherDirectedAttack6Ability == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttack6Ability);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttack6Ability = matcher;
            }

            return _matcherDirectedAttack6Ability;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEmitParams;

    /// <summary>
    /// Matches holders of EmitParams regardless of other components. The first read builds and
    /// names it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> EmitParams {
        get {
            if (_matcherEmitParams == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.EmitParams);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEmitParams = matcher;
            }

            return _matcherEmitParams;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEndEmitEffectsAbility;

    /// <summary>
    /// Cached matcher for EndEmitEffectsAbility. It is independent of StartEmitEffectsAbility
    /// further down.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> EndEmitEffectsAbility {
        get {
            if (_matcherEndEmitEffectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.EndEmitEffectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEndEmitEffectsAbility = matcher;
            }

            return _matcherEndEmitEffectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherIndex;

    /// <summary>
    /// Single-index matcher for the component registered as Index. It is built on demand and reused
    /// on every later read.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Index {
        get {
            if (_matcherIndex == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Index);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherIndex = matcher;
            }

            return _matcherIndex;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherLifeTime;

    /// <summary>
    /// Matches any entity with LifeTime. The null check keeps construction to the first access.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> LifeTime {
        get {
            if (_matcherLifeTime == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.LifeTime);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherLifeTime = matcher;
            }

            return _matcherLifeTime;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherPlayAbility;

    /// <summary>
    /// Returns the cached matcher for PlayAbility, which is created once with the shared name
    /// table.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> PlayAbility {
        get {
            if (_matcherPlayAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.PlayAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherPlayAbility = matcher;
            }

            return _matcherPlayAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherProjectileParams;

    /// <summary>
    /// Matches entities owning ProjectileParams. Later reads return the stored instance without
    /// allocating.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ProjectileParams {
        get {
            if (_matcherProjectileParams == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ProjectileParams);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherProjectileParams = matcher;
            }

            return _matcherProjectileParams;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherRandomSpawnSettings;

    /// <summary>
    /// Lazy single-component matcher for RandomSpawnSettings. It is shared by all callers once
    /// built.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> RandomSpawnSettings {
        get {
            if (_matcherRandomSpawnSettings == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.RandomSpawnSettings);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherRandomSpawnSettings = matcher;
            }

            return _matcherRandomSpawnSettings;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSelectedSpawnPoints;

    /// <summary>
    /// Cached matcher for SelectedSpawnPoints. It is separate from the SpawnPoints matcher below;
    /// each checks its own index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SelectedSpawnPoints {
        get {
            if (_matcherSelectedSpawnPoints == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SelectedSpawnPoints);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSelectedSpawnPoints = matcher;
            }

            return _matcherSelectedSpawnPoints;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherShootingAttackAbility;

    /// <summary>
    /// Matches holders of ShootingAttackAbility whatever else they carry. It is constructed once,
    /// then reused.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ShootingAttackAbility {
        get {
            if (_matcherShootingAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ShootingAttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherShootingAttackAbility = matcher;
            }

            return _matcherShootingAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSpawnAbility;

    /// <summary>
    /// All-of matcher on SpawnAbility alone. The first read creates it and later reads take it from
    /// the field.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SpawnAbility {
        get {
            if (_matcherSpawnAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SpawnAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSpawnAbility = matcher;
            }

            return _matcherSpawnAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSpawnFx;

    /// <summary>
    /// Matches entities with SpawnFx. The instance is built on demand with component names and
    /// cached.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SpawnFx {
        get {
            if (_matcherSpawnFx == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SpawnFx);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSpawnFx = matcher;
            }

            return _matcherSpawnFx;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSpawnPoints;

    /// <summary>
    /// Single-index matcher for SpawnPoints. Every read after the first returns the identical
    /// object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SpawnPoints {
        get {
            if (_matcherSpawnPoints == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SpawnPoints);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSpawnPoints = matcher;
            }

            return _matcherSpawnPoints;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSpawnPrefab;

    /// <summary>
    /// Returns the shared matcher for SpawnPrefab, building it only when the backing field is null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SpawnPrefab {
        get {
            if (_matcherSpawnPrefab == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SpawnPrefab);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSpawnPrefab = matcher;
            }

            return _matcherSpawnPrefab;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSpeed;

    /// <summary>
    /// Matches any BossEntity owning Speed. It checks that component alone and is reused after
    /// creation.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Speed {
        get {
            if (_matcherSpeed == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Speed);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSpeed = matcher;
            }

            return _matcherSpeed;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherStartEmitEffectsAbility;

    /// <summary>
    /// Cached matcher for StartEmitEffectsAbility. It follows the same build, name and store steps
    /// as the others.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> StartEmitEffectsAbility {
        get {
            if (_matcherStartEmitEffectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.StartEmitEffectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherStartEmitEffectsAbility = matcher;
            }

            return _matcherStartEmitEffectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSummonFx;

    /// <summary>
    /// Matches holders of SummonFx. The matcher is created on the first read and kept afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SummonFx {
        get {
            if (_matcherSummonFx == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SummonFx);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSummonFx = matcher;
            }

            return _matcherSummonFx;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSummonPoint;

    /// <summary>
    /// Lazy all-of matcher for SummonPoint. Later reads skip construction and return the cached
    /// instance.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SummonPoint {
        get {
            if (_matcherSummonPoint == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SummonPoint);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSummonPoint = matcher;
            }

            return _matcherSummonPoint;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherTargetAllyPositions;

    /// <summary>
    /// Matches entities with TargetAllyPositions. It is separate from AllyPositions above, which
    /// keys on a different lookup entry.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> TargetAllyPositions {
        get {
            if (_matcherTargetAllyPositions == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.TargetAllyPositions);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherTargetAllyPositions = matcher;
            }

            return _matcherTargetAllyPositions;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherTeleportAbility;

    /// <summary>
    /// Single-component matcher for TeleportAbility. It is built once and then shared by every
    /// caller.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> TeleportAbility {
        get {
            if (_matcherTeleportAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.TeleportAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherTeleportAbility = matcher;
            }

            return _matcherTeleportAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherTeleportPoint;

    /// <summary>
    /// Cached matcher for TeleportPoint. The first access constructs and names it, and later
    /// accesses reuse it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> TeleportPoint {
        get {
            if (_matcherTeleportPoint == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.TeleportPoint);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherTeleportPoint = matcher;
            }

            return _matcherTeleportPoint;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherThrowableObjectPrefab;

    /// <summary>
    /// Matches any entity owning ThrowableObjectPrefab regardless of its other components. The
    /// instance is cached.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ThrowableObjectPrefab {
        get {
            if (_matcherThrowableObjectPrefab == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ThrowableObjectPrefab);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherThrowableObjectPrefab = matcher;
            }

            return _matcherThrowableObjectPrefab;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherThrowCustomProjectileAbility;

    /// <summary>
    /// Returns the shared matcher for ThrowCustomProjectileAbility, creating it while the field is
    /// still null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ThrowCustomProjectileAbility {
        get {
            if (_matcherThrowCustomProjectileAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ThrowCustomProjectileAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherThrowCustomProjectileAbility = matcher;
            }

            return _matcherThrowCustomProjectileAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherThrowObjectsAbility;

    /// <summary>
    /// Matches holders of ThrowObjectsAbility. It is constructed on demand and handed out unchanged
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ThrowObjectsAbility {
        get {
            if (_matcherThrowObjectsAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ThrowObjectsAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherThrowObjectsAbility = matcher;
            }

            return _matcherThrowObjectsAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherThrowProjectileAbility;

    /// <summary>
    /// Lazy single-index matcher for ThrowProjectileAbility. It is separate from the
    /// custom-projectile matcher above.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ThrowProjectileAbility {
        get {
            if (_matcherThrowProjectileAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ThrowProjectileAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherThrowProjectileAbility = matcher;
            }

            return _matcherThrowProjectileAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherWithoutCastPoint;

    /// <summary>
    /// Matches entities owning WithoutCastPoint. This is an all-of match on that component, not a
    /// none-of exclusion of another one.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> WithoutCastPoint {
        get {
            if (_matcherWithoutCastPoint == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.WithoutCastPoint);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherWithoutCastPoint = matcher;
            }

            return _matcherWithoutCastPoint;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDirectedAttackArrays;

    /// <summary>
    /// Cached matcher for DirectedAttackArrays. It is built once and reused, independently of the
    /// numbered DirectedAttack matchers.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DirectedAttackArrays {
        get {
            if (_matcherDirectedAttackArrays == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DirectedAttackArrays);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDirectedAttackArrays = matcher;
            }

            return _matcherDirectedAttackArrays;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherUltimateSwordAbility;

    /// <summary>
    /// Matches holders of UltimateSwordAbility. The first read builds and names it, and later reads
    /// return the stored object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> UltimateSwordAbility {
        get {
            if (_matcherUltimateSwordAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.UltimateSwordAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherUltimateSwordAbility = matcher;
            }

            return _matcherUltimateSwordAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAppearRequest;

    /// <summary>
    /// Single-component matcher for AppearRequest. The null check ensures only one instance is
    /// constructed.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AppearRequest {
        get {
            if (_matcherAppearRequest == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AppearRequest);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAppearRequest = matcher;
            }

            return _matcherAppearRequest;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDisappearAbility;

    /// <summary>
    /// Lazy all-of matcher for DisappearAbility. It is kept in its static field after the first
    /// access.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DisappearAbility {
        get {
            if (_matcherDisappearAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DisappearAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDisappearAbility = matcher;
            }

            return _matcherDisappearAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEndCast;

    /// <summary>
    /// Matches entities with EndCast. It is independent of the Ally variant and of StartCast, since
    /// each uses its own lookup index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> EndCast {
        get {
            if (_matcherEndCast == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.EndCast);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEndCast = matcher;
            }

            return _matcherEndCast;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherInvisibleShape;

    /// <summary>
    /// Cached matcher for InvisibleShape. It is created on demand with component names and then
    /// shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> InvisibleShape {
        get {
            if (_matcherInvisibleShape == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.InvisibleShape);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherInvisibleShape = matcher;
            }

            return _matcherInvisibleShape;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherInvisibleShapeRoute;

    /// <summary>
    /// Matches holders of InvisibleShapeRoute. It is separate from InvisibleShape above; combine
    /// both with AllOf(matchers) to require both.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> InvisibleShapeRoute {
        get {
            if (_matcherInvisibleShapeRoute == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.InvisibleShapeRoute);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherInvisibleShapeRoute = matcher;
            }

            return _matcherInvisibleShapeRoute;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherStartCast;

    /// <summary>
    /// Returns the shared matcher for StartCast, which is built once when its field is null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> StartCast {
        get {
            if (_matcherStartCast == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.StartCast);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherStartCast = matcher;
            }

            return _matcherStartCast;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherBloodPool;

    /// <summary>
    /// Matches any entity owning BloodPool whatever else it holds. The matcher is reused after
    /// construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> BloodPool {
        get {
            if (_matcherBloodPool == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.BloodPool);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherBloodPool = matcher;
            }

            return _matcherBloodPool;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCancelAttackChance;

    /// <summary>
    /// Single-index matcher for CancelAttackChance. The first read constructs it, and later reads
    /// skip that step.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CancelAttackChance {
        get {
            if (_matcherCancelAttackChance == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CancelAttackChance);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCancelAttackChance = matcher;
            }

            return _matcherCancelAttackChance;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCancelledAttacks;

    /// <summary>
    /// Cached matcher for CancelledAttacks. It is distinct from MaxCancelledAttacks below; each
    /// checks only its own component.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CancelledAttacks {
        get {
            if (_matcherCancelledAttacks == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CancelledAttacks);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCancelledAttacks = matcher;
            }

            return _matcherCancelledAttacks;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDevastateAbility;

    /// <summary>
    /// Matches entities with DevastateAbility. It is built lazily and returned as the same instance
    /// afterwards.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> DevastateAbility {
        get {
            if (_matcherDevastateAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.DevastateAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDevastateAbility = matcher;
            }

            return _matcherDevastateAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEnhancedPikeAttackAbility;

    /// <summary>
    /// Lazy all-of matcher for EnhancedPikeAttackAbility. It is separate from the plain
    /// PikeAttackAbility matcher further down.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> EnhancedPikeAttackAbility {
        get {
            if (_matcherEnhancedPikeAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.EnhancedPikeAttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEnhancedPikeAttackAbility = matcher;
            }

            return _matcherEnhancedPikeAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherKilledVessels;

    /// <summary>
    /// Matches holders of KilledVessels. The object is constructed once, named, and cached for
    /// later reads.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> KilledVessels {
        get {
            if (_matcherKilledVessels == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.KilledVessels);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherKilledVessels = matcher;
            }

            return _matcherKilledVessels;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherMaxCancelledAttacks;

    /// <summary>
    /// Single-component matcher for MaxCancelledAttacks. It is built on the first read and reused
    /// thereafter.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> MaxCancelledAttacks {
        get {
            if (_matcherMaxCancelledAttacks == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.MaxCancelledAttacks);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherMaxCancelledAttacks = matcher;
            }

            return _matcherMaxCancelledAttacks;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherMidgetBossSetup;

    /// <summary>
    /// Returns the cached matcher for MidgetBossSetup, creating it only while the backing field is
    /// null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> MidgetBossSetup {
        get {
            if (_matcherMidgetBossSetup == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.MidgetBossSetup);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherMidgetBossSetup = matcher;
            }

            return _matcherMidgetBossSetup;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherMinionSummonAbility;

    /// <summary>
    /// Matches any entity owning MinionSummonAbility. Repeated reads return one shared object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> MinionSummonAbility {
        get {
            if (_matcherMinionSummonAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.MinionSummonAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherMinionSummonAbility = matcher;
            }

            return _matcherMinionSummonAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherPikeAttackAbility;

    /// <summary>
    /// Cached matcher for PikeAttackAbility. It requires only that index, so entities holding only
    /// the enhanced variant do not match.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> PikeAttackAbility {
        get {
            if (_matcherPikeAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.PikeAttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherPikeAttackAbility = matcher;
            }

            return _matcherPikeAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherProjectileReadyToFall;

    /// <summary>
    /// Matches entities with ProjectileReadyToFall. It follows the same lazy build-once pattern as
    /// every other property here.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> ProjectileReadyToFall {
        get {
            if (_matcherProjectileReadyToFall == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.ProjectileReadyToFall);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherProjectileReadyToFall = matcher;
            }

            return _matcherProjectileReadyToFall;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSacrificeAttackAbility;

    /// <summary>
    /// Single-index matcher for SacrificeAttackAbility. The first access creates it, and later
    /// accesses reuse it.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SacrificeAttackAbility {
        get {
            if (_matcherSacrificeAttackAbility == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SacrificeAttackAbility);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSacrificeAttackAbility = matcher;
            }

            return _matcherSacrificeAttackAbility;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherSummonTypeIds;

    /// <summary>
    /// Matches holders of SummonTypeIds regardless of other components. It is cached after
    /// construction.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> SummonTypeIds {
        get {
            if (_matcherSummonTypeIds == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.SummonTypeIds);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherSummonTypeIds = matcher;
            }

            return _matcherSummonTypeIds;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherNextAbilityNodeRequest;

    /// <summary>
    /// Lazy all-of matcher for NextAbilityNodeRequest. It is stored in its static field and
    /// returned unchanged.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> NextAbilityNodeRequest {
        get {
            if (_matcherNextAbilityNodeRequest == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.NextAbilityNodeRequest);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherNextAbilityNodeRequest = matcher;
            }

            return _matcherNextAbilityNodeRequest;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAttackProjectile;

    /// <summary>
    /// Cached matcher for AttackProjectile. It is separate from AttackProjectileGuaranteed below,
    /// which keys on its own index.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AttackProjectile {
        get {
            if (_matcherAttackProjectile == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AttackProjectile);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAttackProjectile = matcher;
            }

            return _matcherAttackProjectile;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAttackProjectileGuaranteed;

    /// <summary>
    /// Matches entities owning AttackProjectileGuaranteed. It is built on first read with names
    /// attached, then shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AttackProjectileGuaranteed {
        get {
            if (_matcherAttackProjectileGuaranteed == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AttackProjectileGuaranteed);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAttackProjectileGuaranteed = matcher;
            }

            return _matcherAttackProjectileGuaranteed;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAttackSettings;

    /// <summary>
    /// Returns the shared matcher for AttackSettings, building it only when the field is still
    /// null.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> AttackSettings {
        get {
            if (_matcherAttackSettings == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.AttackSettings);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAttackSettings = matcher;
            }

            return _matcherAttackSettings;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherEffects;

    /// <summary>
    /// Matches any entity with Effects. It is independent of GuaranteedEffects that follows; each
    /// is a single-index check.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Effects {
        get {
            if (_matcherEffects == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Effects);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherEffects = matcher;
            }

            return _matcherEffects;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherGuaranteedEffects;

    /// <summary>
    /// Single-component matcher for GuaranteedEffects. It is constructed once and reused by every
    /// caller.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> GuaranteedEffects {
        get {
            if (_matcherGuaranteedEffects == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.GuaranteedEffects);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherGuaranteedEffects = matcher;
            }

            return _matcherGuaranteedEffects;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherAffectable;

    /// <summary>
    /// Matches holders of Affectable. The first read builds and names it, and later reads take the
    /// cached object.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Affectable {
        get {
            if (_matcherAffectable == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Affectable);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherAffectable = matcher;
            }

            return _matcherAffectable;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherDamage;

    /// <summary>
    /// Lazy all-of matcher for Damage. Owning that component alone is enough for an entity to
    /// match.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> Damage {
        get {
            if (_matcherDamage == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.Damage);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherDamage = matcher;
            }

            return _matcherDamage;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherGameObj;

    /// <summary>
    /// Cached matcher for GameObj. It is created on demand and returned as the same instance on
    /// later reads.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> GameObj {
        get {
            if (_matcherGameObj == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.GameObj);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherGameObj = matcher;
            }

            return _matcherGameObj;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherWorldPosition;

    /// <summary>
    /// Matches entities owning WorldPosition whatever else they carry. The matcher is built once
    /// and shared.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> WorldPosition {
        get {
            if (_matcherWorldPosition == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.WorldPosition);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherWorldPosition = matcher;
            }

            return _matcherWorldPosition;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCastDuration;

    /// <summary>
    /// Single-index matcher for CastDuration. It is separate from CastLeft below; combine them with
    /// AllOf(matchers) when both are required.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CastDuration {
        get {
            if (_matcherCastDuration == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CastDuration);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCastDuration = matcher;
            }

            return _matcherCastDuration;
        }
    }

    static Entitas.IMatcher<BossEntity> _matcherCastLeft;

    /// <summary>
    /// Returns the cached matcher for CastLeft, the last lazily built property, created on first
    /// read like all the rest.
    /// </summary>
    public static Entitas.IMatcher<BossEntity> CastLeft {
        get {
            if (_matcherCastLeft == null) {
                var matcher = (Entitas.Matcher<BossEntity>)Entitas.Matcher<BossEntity>.AllOf(BossComponentsLookup.CastLeft);
                matcher.componentNames = BossComponentsLookup.componentNames;
                _matcherCastLeft = matcher;
            }

            return _matcherCastLeft;
        }
    }

    /// <summary>
    /// Builds a fresh all-of matcher from raw component indices on every call. Unlike the cached
    /// properties, nothing is stored and no name table is attached here.
    /// </summary>
    public static Entitas.IAllOfMatcher<BossEntity> AllOf(params int[] indices) {
        return Entitas.Matcher<BossEntity>.AllOf(indices);
    }

    /// <summary>
    /// Combines existing matchers, such as the cached properties above, into one all-of matcher
    /// that requires the components they list. A new object is returned on each call.
    /// </summary>
    public static Entitas.IAllOfMatcher<BossEntity> AllOf(params Entitas.IMatcher<BossEntity>[] matchers) {
        return Entitas.Matcher<BossEntity>.AllOf(matchers);
    }

    /// <summary>
    /// Any-of counterpart that takes raw indices, so an entity matches when it owns at least one of
    /// them. Like the other factories, it allocates a new matcher per call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<BossEntity> AnyOf(params int[] indices) {
        return Entitas.Matcher<BossEntity>.AnyOf(indices);
    }

    /// <summary>
    /// Any-of counterpart for existing matchers, whose component indices are pooled so that owning
    /// any one of them is enough. A new uncached matcher is returned on every call.
    /// </summary>
    public static Entitas.IAnyOfMatcher<BossEntity> AnyOf(params Entitas.IMatcher<BossEntity>[] matchers) {
        return Entitas.Matcher<BossEntity>.AnyOf(matchers);
    }
}
