/// <summary>
/// Maps each boss-related component to a fixed integer index: the constant, the entry at that
/// position in componentNames and the entry at that position in componentTypes all describe the
/// same component, and TotalComponents gives the count. For example index 37 reads "Cooldown" in
/// componentNames and Common.Timers.Cooldowns.Cooldown in componentTypes. Adding, removing or
/// reordering a component means changing all three lists together and renumbering every later
/// constant, or an index would name one component and resolve to another.
/// </summary>
public static class BossComponentsLookup {

    /// <summary>
    /// Index 0. Its type, BossActiveElementListenerComponent, is named with no namespace, and the
    /// key drops its Component suffix.
    /// </summary>
    public const int BossActiveElementListener = 0;
    /// <summary>
    /// Index 1, from the Challenge.ElectricTwins boss namespace. Types at 1 to 36 are qualified
    /// from a CodeBase root namespace; from 37 on they start at Common or Gameplay.
    /// </summary>
    public const int ActivateFieldsAbility = 1;
    /// <summary>
    /// Indices 2 to 8 belong to FishermenTown.Tormentress.
    /// </summary>
    public const int CannonballRepelBuffZone = 2;
    public const int CannonballRepelBuffZoneSpawnWatcher = 3;
    public const int GhostShip = 4;
    /// <summary>
    /// GhostShip at 4, GhostShipAbility at 5 and GhostShipDestroyed at 6 are three separate
    /// components, each with its own index.
    /// </summary>
    public const int GhostShipAbility = 5;
    public const int GhostShipDestroyed = 6;
    public const int HeroFightPosition = 7;
    public const int ShrapnelShotAbility = 8;
    /// <summary>
    /// Indices 9 to 22 belong to PlaceOfOrigin.FirstHero.
    /// </summary>
    public const int ArtifactDurability = 9;
    public const int ArtifactDurabilityStep = 10;
    public const int ArtifactId = 11;
    public const int AutoParryArtifact = 12;
    public const int Broken = 13;
    public const int CrystalSwordArtifact = 14;
    public const int ElementResistanceArtifact = 15;
    /// <summary>
    /// Type FirstHeroArtifactComponent; the key drops the suffix.
    /// </summary>
    public const int FirstHeroArtifact = 16;
    /// <summary>
    /// Spelled FistHero in the key, the name list and the type alike, so lookups by name must match
    /// that spelling.
    /// </summary>
    public const int FistHeroParryHintRequest = 17;
    /// <summary>
    /// Resolving, RolledValue, Solution and SolutionResolveAbility take 18 to 21, all FirstHero
    /// types.
    /// </summary>
    public const int Resolving = 18;
    public const int RolledValue = 19;
    public const int Solution = 20;
    public const int SolutionResolveAbility = 21;
    /// <summary>
    /// Type UnfairDiceConfigComponent.
    /// </summary>
    public const int UnfairDiceConfig = 22;
    /// <summary>
    /// Index 23, the one TheOldMill.LeechPrince entry.
    /// </summary>
    public const int LeechPrinceBeamedAttacksAbility = 23;
    /// <summary>
    /// Indices 24 to 36 belong to TheOldMill.MasterOfTheMill.
    /// </summary>
    public const int ActiveElement = 24;
    public const int BasicDamageEffectCounter = 25;
    public const int BasicStatusCounter = 26;
    public const int CounterSpellAbility = 27;
    /// <summary>
    /// CounterSpellAbility, its guard prefab and the guard spawn points hold three consecutive
    /// indices, 27 to 29.
    /// </summary>
    public const int CounterSpellGuardPrefab = 28;
    public const int CounterSpellGuardSpawnPoints = 29;
    public const int CrowStormAbility = 30;
    public const int EndCrowStormRequest = 31;
    /// <summary>
    /// Max takes 32 and Min 33, so the lower index is not the minimum.
    /// </summary>
    public const int LightningProcMax = 32;
    public const int LightningProcMin = 33;
    /// <summary>
    /// Type LightningSpawnersComponent.
    /// </summary>
    public const int LightningSpawners = 34;
    public const int MirrorInstantEffectCounters = 35;
    public const int MirrorStatusCounters = 36;
    /// <summary>
    /// Indices 37 to 46 are timer types from Common.Timers: cooldowns at 37 to 40, delays at 41 to
    /// 45, the destroy timer at 46.
    /// </summary>
    public const int Cooldown = 37;
    public const int CooldownDuration = 38;
    public const int CooldownLeft = 39;
    public const int CooldownUp = 40;
    /// <summary>
    /// Type DelayComponent, as DelayDuration and FrameDelay map to DelayDurationComponent and
    /// FrameDelayComponent.
    /// </summary>
    public const int Delay = 41;
    public const int DelayDuration = 42;
    public const int DelayedAction = 43;
    public const int FrameDelay = 44;
    public const int PromiseHandle = 45;
    /// <summary>
    /// Type DestroyTimer in a namespace of the same name, Common.Timers.DestroyTimer.
    /// </summary>
    public const int DestroyTimer = 46;
    /// <summary>
    /// Index 47 is Gameplay.Bosses.Ability; 48 to 51 come from Gameplay.Bosses.AbilityScenarios.
    /// </summary>
    public const int Ability = 47;
    public const int ActiveAbility = 48;
    public const int Parallel = 49;
    public const int Ready = 50;
    public const int SequencePause = 51;
    /// <summary>
    /// Indices 52 and 53 sit directly in Gameplay.Bosses.
    /// </summary>
    public const int BossDependant = 52;
    public const int BossSpellObject = 53;
    /// <summary>
    /// Indices 54 and 55 belong to Challenge.PaperDragon.
    /// </summary>
    public const int DropBombsAbility = 54;
    public const int HangedObjectsAbility = 55;
    /// <summary>
    /// Indices 56 to 110 all come from Gameplay.Bosses.Common, the largest group.
    /// </summary>
    public const int AbilityCustomData = 56;
    /// <summary>
    /// Active at 57 differs from ActiveAbility at 48 and ActiveElement at 24; each is its own
    /// component in its own namespace.
    /// </summary>
    public const int Active = 57;
    /// <summary>
    /// Several Ally entries have a non-Ally twin further down, e.g. AllyAttackAbility at 59 and
    /// AttackAbility at 75; the two are separate components with separate indices.
    /// </summary>
    public const int AllyApplyEffectOnAbility = 58;
    public const int AllyAttackAbility = 59;
    public const int AllyCastForDurationAbility = 60;
    /// <summary>
    /// AllyEndCast is in Gameplay.Bosses.Common, but EndCast at 115 is a Magician type; the same
    /// holds for AllyStartCast and StartCast at 118.
    /// </summary>
    public const int AllyEndCast = 61;
    public const int AllyEndEmitEffectsAbility = 62;
    public const int AllyPlayAbility = 63;
    /// <summary>
    /// AllyPosition and AllyPositions at 64 and 65 map to AllyPositionComponent and
    /// AllyPositionsComponent.
    /// </summary>
    public const int AllyPosition = 64;
    public const int AllyPositions = 65;
    public const int AllySpawnAbility = 66;
    public const int AllyStartCast = 67;
    public const int AllyStartEmitEffectsAbility = 68;
    public const int AllySummonAbility = 69;
    public const int AllyThrowCustomProjectileAbility = 70;
    public const int ApplyEffectAbility = 71;
    public const int ApplyEffectOnAbility = 72;
    public const int ApplyEffectOnCastPointAbility = 73;
    /// <summary>
    /// Type ApplyEffectTargetComponent.
    /// </summary>
    public const int ApplyEffectTarget = 74;
    public const int AttackAbility = 75;
    /// <summary>
    /// Type BulletPrefabComponent.
    /// </summary>
    public const int BulletPrefab = 76;
    public const int CastForDurationAbility = 77;
    public const int CastIndex = 78;
    public const int ChanneledBeamAbility = 79;
    /// <summary>
    /// DirectedAttack1Ability to DirectedAttack6Ability take 80 to 85, so the Nth sits at 79 + N;
    /// e.g. 4 gives 83. The DirectedAttackArrays type at 111 lives outside this namespace.
    /// </summary>
    public const int DirectedAttack1Ability = 80;
    public const int DirectedAttack2Ability = 81;
    public const int DirectedAttack3Ability = 82;
    public const int DirectedAttack4Ability = 83;
    public const int DirectedAttack5Ability = 84;
    public const int DirectedAttack6Ability = 85;
    /// <summary>
    /// Type EmitParamsComponent.
    /// </summary>
    public const int EmitParams = 86;
    public const int EndEmitEffectsAbility = 87;
    /// <summary>
    /// Index 88 holds a component named Index, type Gameplay.Bosses.Common.Index.
    /// </summary>
    public const int Index = 88;
    public const int LifeTime = 89;
    public const int PlayAbility = 90;
    /// <summary>
    /// ProjectileParams, RandomSpawnSettings and SelectedSpawnPoints at 91 to 93 map to types with
    /// a Component suffix.
    /// </summary>
    public const int ProjectileParams = 91;
    public const int RandomSpawnSettings = 92;
    public const int SelectedSpawnPoints = 93;
    public const int ShootingAttackAbility = 94;
    public const int SpawnAbility = 95;
    public const int SpawnFx = 96;
    /// <summary>
    /// Type SpawnPointsComponent; SummonPoint, TargetAllyPositions and TeleportPoint at 102, 103
    /// and 105 carry the suffix as well.
    /// </summary>
    public const int SpawnPoints = 97;
    public const int SpawnPrefab = 98;
    public const int Speed = 99;
    public const int StartEmitEffectsAbility = 100;
    public const int SummonFx = 101;
    public const int SummonPoint = 102;
    public const int TargetAllyPositions = 103;
    public const int TeleportAbility = 104;
    public const int TeleportPoint = 105;
    public const int ThrowableObjectPrefab = 106;
    public const int ThrowCustomProjectileAbility = 107;
    public const int ThrowObjectsAbility = 108;
    public const int ThrowProjectileAbility = 109;
    /// <summary>
    /// Index 110, the last Gameplay.Bosses.Common entry.
    /// </summary>
    public const int WithoutCastPoint = 110;
    /// <summary>
    /// Index 111 sits directly in Gameplay.Bosses; 112 is the WitchhunterStorgz type under
    /// FishermenTown.
    /// </summary>
    public const int DirectedAttackArrays = 111;
    public const int UltimateSwordAbility = 112;
    /// <summary>
    /// Indices 113 to 118 belong to Gameplay.Bosses.Magician.
    /// </summary>
    public const int AppearRequest = 113;
    public const int DisappearAbility = 114;
    public const int EndCast = 115;
    public const int InvisibleShape = 116;
    public const int InvisibleShapeRoute = 117;
    public const int StartCast = 118;
    /// <summary>
    /// Indices 119 to 131 belong to Gameplay.Bosses.Midgets.
    /// </summary>
    public const int BloodPool = 119;
    public const int CancelAttackChance = 120;
    public const int CancelledAttacks = 121;
    public const int DevastateAbility = 122;
    public const int EnhancedPikeAttackAbility = 123;
    public const int KilledVessels = 124;
    public const int MaxCancelledAttacks = 125;
    /// <summary>
    /// Type MidgetBossSetupComponent.
    /// </summary>
    public const int MidgetBossSetup = 126;
    public const int MinionSummonAbility = 127;
    public const int PikeAttackAbility = 128;
    public const int ProjectileReadyToFall = 129;
    public const int SacrificeAttackAbility = 130;
    public const int SummonTypeIds = 131;
    /// <summary>
    /// Index 132 sits directly in Gameplay.Bosses.
    /// </summary>
    public const int NextAbilityNodeRequest = 132;
    /// <summary>
    /// Indices 133 to 137 come from Gameplay.Combat.Attacks.
    /// </summary>
    public const int AttackProjectile = 133;
    public const int AttackProjectileGuaranteed = 134;
    /// <summary>
    /// Type AttackSettingsComponent.
    /// </summary>
    public const int AttackSettings = 135;
    public const int Effects = 136;
    public const int GuaranteedEffects = 137;
    /// <summary>
    /// Indices 138 to 141 come from Gameplay.Components.
    /// </summary>
    public const int Affectable = 138;
    /// <summary>
    /// Damage at 139 is Gameplay.Components.Damage, not a Combat.Attacks type.
    /// </summary>
    public const int Damage = 139;
    public const int GameObj = 140;
    public const int WorldPosition = 141;
    /// <summary>
    /// Indices 142 and 143 come from Gameplay.Spellcast; CastLeft at 143 is the highest index.
    /// </summary>
    public const int CastDuration = 142;
    public const int CastLeft = 143;

    /// <summary>
    /// One past the highest index, 143 + 1 = 144, equal to the length of both arrays below; every
    /// new component raises it by one.
    /// </summary>
    public const int TotalComponents = 144;

    /// <summary>
    /// Entry i is the key of the constant whose value is i, spelled as that constant, e.g. entry 0
    /// is BossActiveElementListener and entry 143 CastLeft; it has to keep the same order as the
    /// constants.
    /// </summary>
    public static readonly string[] componentNames = {
        "BossActiveElementListener",
        "ActivateFieldsAbility",
        "CannonballRepelBuffZone",
        "CannonballRepelBuffZoneSpawnWatcher",
        "GhostShip",
        "GhostShipAbility",
        "GhostShipDestroyed",
        "HeroFightPosition",
        "ShrapnelShotAbility",
        "ArtifactDurability",
        "ArtifactDurabilityStep",
        "ArtifactId",
        "AutoParryArtifact",
        "Broken",
        "CrystalSwordArtifact",
        "ElementResistanceArtifact",
        "FirstHeroArtifact",
        "FistHeroParryHintRequest",
        "Resolving",
        "RolledValue",
        "Solution",
        "SolutionResolveAbility",
        "UnfairDiceConfig",
        "LeechPrinceBeamedAttacksAbility",
        "ActiveElement",
        "BasicDamageEffectCounter",
        "BasicStatusCounter",
        "CounterSpellAbility",
        "CounterSpellGuardPrefab",
        "CounterSpellGuardSpawnPoints",
        "CrowStormAbility",
        "EndCrowStormRequest",
        "LightningProcMax",
        "LightningProcMin",
        "LightningSpawners",
        "MirrorInstantEffectCounters",
        "MirrorStatusCounters",
        "Cooldown",
        "CooldownDuration",
        "CooldownLeft",
        "CooldownUp",
        "Delay",
        "DelayDuration",
        "DelayedAction",
        "FrameDelay",
        "PromiseHandle",
        "DestroyTimer",
        "Ability",
        "ActiveAbility",
        "Parallel",
        "Ready",
        "SequencePause",
        "BossDependant",
        "BossSpellObject",
        "DropBombsAbility",
        "HangedObjectsAbility",
        "AbilityCustomData",
        "Active",
        "AllyApplyEffectOnAbility",
        "AllyAttackAbility",
        "AllyCastForDurationAbility",
        "AllyEndCast",
        "AllyEndEmitEffectsAbility",
        "AllyPlayAbility",
        "AllyPosition",
        "AllyPositions",
        "AllySpawnAbility",
        "AllyStartCast",
        "AllyStartEmitEffectsAbility",
        "AllySummonAbility",
        "AllyThrowCustomProjectileAbility",
        "ApplyEffectAbility",
        "ApplyEffectOnAbility",
        "ApplyEffectOnCastPointAbility",
        "ApplyEffectTarget",
        "AttackAbility",
        "BulletPrefab",
        "CastForDurationAbility",
        "CastIndex",
        "ChanneledBeamAbility",
        "DirectedAttack1Ability",
        "DirectedAttack2Ability",
        "DirectedAttack3Ability",
        "DirectedAttack4Ability",
        "DirectedAttack5Ability",
        "DirectedAttack6Ability",
        "EmitParams",
        "EndEmitEffectsAbility",
        "Index",
        "LifeTime",
        "PlayAbility",
        "ProjectileParams",
        "RandomSpawnSettings",
        "SelectedSpawnPoints",
        "ShootingAttackAbility",
        "SpawnAbility",
        "SpawnFx",
        "SpawnPoints",
        "SpawnPrefab",
        "Speed",
        "StartEmitEffectsAbility",
        "SummonFx",
        "SummonPoint",
        "TargetAllyPositions",
        "TeleportAbility",
        "TeleportPoint",
        "ThrowableObjectPrefab",
        "ThrowCustomProjectileAbility",
        "ThrowObjectsAbility",
        "ThrowProjectileAbility",
        "WithoutCastPoint",
        "DirectedAttackArrays",
        "UltimateSwordAbility",
        "AppearRequest",
        "DisappearAbility",
        "EndCast",
        "InvisibleShape",
        "InvisibleShapeRoute",
        "StartCast",
        "BloodPool",
        "CancelAttackChance",
        "CancelledAttacks",
        "DevastateAbility",
        "EnhancedPikeAttackAbility",
        "KilledVessels",
        "MaxCancelledAttacks",
        "MidgetBossSetup",
        "MinionSummonAbility",
        "PikeAttackAbility",
        "ProjectileReadyToFall",
        "SacrificeAttackAbility",
        "SummonTypeIds",
        "NextAbilityNodeRequest",
        "AttackProjectile",
        "AttackProjectileGuaranteed",
        "AttackSettings",
        "Effects",
        "GuaranteedEffects",
        "Affectable",
        "Damage",
        "GameObj",
        "WorldPosition",
        "CastDuration",
        "CastLeft"
    };

    /// <summary>
    /// Entry i is the component type for index i; typeof is checked when the code builds, so a
    /// renamed or moved type fails here rather than at run time. Where a key and its type's simple
    /// name differ, the type only adds Component, e.g. index 16 pairs FirstHeroArtifact with
    /// FirstHeroArtifactComponent.
    /// </summary>
    public static readonly System.Type[] componentTypes = {
        typeof(BossActiveElementListenerComponent),
        typeof(CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.ActivateFieldsAbility),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZone),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.CannonballRepelBuffZoneSpawnWatcher),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShip),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipAbility),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.GhostShipDestroyed),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.HeroFightPosition),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.ShrapnelShotAbility),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurability),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactDurabilityStep),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ArtifactId),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.AutoParryArtifact),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Broken),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.CrystalSwordArtifact),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.ElementResistanceArtifact),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroArtifactComponent),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FistHeroParryHintRequest),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Resolving),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.RolledValue),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Solution),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.SolutionResolveAbility),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.UnfairDiceConfigComponent),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.LeechPrinceBeamedAttacksAbility),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicDamageEffectCounter),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.BasicStatusCounter),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellAbility),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardPrefab),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CounterSpellGuardSpawnPoints),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.CrowStormAbility),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.EndCrowStormRequest),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMax),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningProcMin),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.LightningSpawnersComponent),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorInstantEffectCounters),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MirrorStatusCounters),
        typeof(Common.Timers.Cooldowns.Cooldown),
        typeof(Common.Timers.Cooldowns.CooldownDuration),
        typeof(Common.Timers.Cooldowns.CooldownLeft),
        typeof(Common.Timers.Cooldowns.CooldownUp),
        typeof(Common.Timers.Delays.DelayComponent),
        typeof(Common.Timers.Delays.DelayDurationComponent),
        typeof(Common.Timers.Delays.DelayedAction),
        typeof(Common.Timers.Delays.FrameDelayComponent),
        typeof(Common.Timers.Delays.PromiseHandle),
        typeof(Common.Timers.DestroyTimer.DestroyTimer),
        typeof(Gameplay.Bosses.Ability),
        typeof(Gameplay.Bosses.AbilityScenarios.ActiveAbility),
        typeof(Gameplay.Bosses.AbilityScenarios.Parallel),
        typeof(Gameplay.Bosses.AbilityScenarios.Ready),
        typeof(Gameplay.Bosses.AbilityScenarios.SequencePause),
        typeof(Gameplay.Bosses.BossDependant),
        typeof(Gameplay.Bosses.BossSpellObject),
        typeof(Gameplay.Bosses.Challenge.PaperDragon.DropBombsAbility),
        typeof(Gameplay.Bosses.Challenge.PaperDragon.HangedObjectsAbility),
        typeof(Gameplay.Bosses.Common.AbilityCustomData),
        typeof(Gameplay.Bosses.Common.Active),
        typeof(Gameplay.Bosses.Common.AllyApplyEffectOnAbility),
        typeof(Gameplay.Bosses.Common.AllyAttackAbility),
        typeof(Gameplay.Bosses.Common.AllyCastForDurationAbility),
        typeof(Gameplay.Bosses.Common.AllyEndCast),
        typeof(Gameplay.Bosses.Common.AllyEndEmitEffectsAbility),
        typeof(Gameplay.Bosses.Common.AllyPlayAbility),
        typeof(Gameplay.Bosses.Common.AllyPositionComponent),
        typeof(Gameplay.Bosses.Common.AllyPositionsComponent),
        typeof(Gameplay.Bosses.Common.AllySpawnAbility),
        typeof(Gameplay.Bosses.Common.AllyStartCast),
        typeof(Gameplay.Bosses.Common.AllyStartEmitEffectsAbility),
        typeof(Gameplay.Bosses.Common.AllySummonAbility),
        typeof(Gameplay.Bosses.Common.AllyThrowCustomProjectileAbility),
        typeof(Gameplay.Bosses.Common.ApplyEffectAbility),
        typeof(Gameplay.Bosses.Common.ApplyEffectOnAbility),
        typeof(Gameplay.Bosses.Common.ApplyEffectOnCastPointAbility),
        typeof(Gameplay.Bosses.Common.ApplyEffectTargetComponent),
        typeof(Gameplay.Bosses.Common.AttackAbility),
        typeof(Gameplay.Bosses.Common.BulletPrefabComponent),
        typeof(Gameplay.Bosses.Common.CastForDurationAbility),
        typeof(Gameplay.Bosses.Common.CastIndex),
        typeof(Gameplay.Bosses.Common.ChanneledBeamAbility),
        typeof(Gameplay.Bosses.Common.DirectedAttack1Ability),
        typeof(Gameplay.Bosses.Common.DirectedAttack2Ability),
        typeof(Gameplay.Bosses.Common.DirectedAttack3Ability),
        typeof(Gameplay.Bosses.Common.DirectedAttack4Ability),
        typeof(Gameplay.Bosses.Common.DirectedAttack5Ability),
        typeof(Gameplay.Bosses.Common.DirectedAttack6Ability),
        typeof(Gameplay.Bosses.Common.EmitParamsComponent),
        typeof(Gameplay.Bosses.Common.EndEmitEffectsAbility),
        typeof(Gameplay.Bosses.Common.Index),
        typeof(Gameplay.Bosses.Common.LifeTime),
        typeof(Gameplay.Bosses.Common.PlayAbility),
        typeof(Gameplay.Bosses.Common.ProjectileParamsComponent),
        typeof(Gameplay.Bosses.Common.RandomSpawnSettingsComponent),
        typeof(Gameplay.Bosses.Common.SelectedSpawnPointsComponent),
        typeof(Gameplay.Bosses.Common.ShootingAttackAbility),
        typeof(Gameplay.Bosses.Common.SpawnAbility),
        typeof(Gameplay.Bosses.Common.SpawnFx),
        typeof(Gameplay.Bosses.Common.SpawnPointsComponent),
        typeof(Gameplay.Bosses.Common.SpawnPrefab),
        typeof(Gameplay.Bosses.Common.Speed),
        typeof(Gameplay.Bosses.Common.StartEmitEffectsAbility),
        typeof(Gameplay.Bosses.Common.SummonFx),
        typeof(Gameplay.Bosses.Common.SummonPointComponent),
        typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent),
        typeof(Gameplay.Bosses.Common.TeleportAbility),
        typeof(Gameplay.Bosses.Common.TeleportPointComponent),
        typeof(Gameplay.Bosses.Common.ThrowableObjectPrefab),
        typeof(Gameplay.Bosses.Common.ThrowCustomProjectileAbility),
        typeof(Gameplay.Bosses.Common.ThrowObjectsAbility),
        typeof(Gameplay.Bosses.Common.ThrowProjectileAbility),
        typeof(Gameplay.Bosses.Common.WithoutCastPoint),
        typeof(Gameplay.Bosses.DirectedAttackArrays),
        typeof(Gameplay.Bosses.FishermenTown.WitchhunterStorgz.WitchhunterComponents.UltimateSwordAbility),
        typeof(Gameplay.Bosses.Magician.AppearRequest),
        typeof(Gameplay.Bosses.Magician.DisappearAbility),
        typeof(Gameplay.Bosses.Magician.EndCast),
        typeof(Gameplay.Bosses.Magician.InvisibleShape),
        typeof(Gameplay.Bosses.Magician.InvisibleShapeRoute),
        typeof(Gameplay.Bosses.Magician.StartCast),
        typeof(Gameplay.Bosses.Midgets.BloodPool),
        typeof(Gameplay.Bosses.Midgets.CancelAttackChance),
        typeof(Gameplay.Bosses.Midgets.CancelledAttacks),
        typeof(Gameplay.Bosses.Midgets.DevastateAbility),
        typeof(Gameplay.Bosses.Midgets.EnhancedPikeAttackAbility),
        typeof(Gameplay.Bosses.Midgets.KilledVessels),
        typeof(Gameplay.Bosses.Midgets.MaxCancelledAttacks),
        typeof(Gameplay.Bosses.Midgets.MidgetBossSetupComponent),
        typeof(Gameplay.Bosses.Midgets.MinionSummonAbility),
        typeof(Gameplay.Bosses.Midgets.PikeAttackAbility),
        typeof(Gameplay.Bosses.Midgets.ProjectileReadyToFall),
        typeof(Gameplay.Bosses.Midgets.SacrificeAttackAbility),
        typeof(Gameplay.Bosses.Midgets.SummonTypeIds),
        typeof(Gameplay.Bosses.NextAbilityNodeRequest),
        typeof(Gameplay.Combat.Attacks.AttackProjectile),
        typeof(Gameplay.Combat.Attacks.AttackProjectileGuaranteed),
        typeof(Gameplay.Combat.Attacks.AttackSettingsComponent),
        typeof(Gameplay.Combat.Attacks.Effects),
        typeof(Gameplay.Combat.Attacks.GuaranteedEffects),
        typeof(Gameplay.Components.Affectable),
        typeof(Gameplay.Components.Damage),
        typeof(Gameplay.Components.GameObj),
        typeof(Gameplay.Components.WorldPosition),
        typeof(Gameplay.Spellcast.CastDuration),
        typeof(Gameplay.Spellcast.CastLeft)
    };
}
