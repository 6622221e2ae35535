/*
 * Gives every component of the game context a fixed integer index and keeps two parallel arrays,
 * one of names and one of CLR types, where each index constant is the position of its entry in
 * both arrays. TotalComponents is the size of that index space, 238, so valid indices run from 0
 * to 237. A lookup by index reads the name and type at the same slot: DodgeSpellUsed is 117, so
 * componentNames[117] is "DodgeSpellUsed" and componentTypes[117] is
 * typeof(Gameplay.Components.DodgeSpellUsed). Adding, removing or moving one entry without the
 * same change to the constants and both arrays puts every later index out of step.
 */
using System;

/// <summary>
/// Holds only const and static readonly members, so it carries no per-context or per-entity state.
/// C# inlines const int values into the code that reads them at compile time, so after any index
/// changes, every assembly that uses these constants has to be rebuilt or it keeps the old numbers.
/// </summary>
public static class GameComponentsLookup {

    /// <summary>
    /// Indices 0 to 4 map to types in CodeBase.Gameplay.Achievements, and each constant name
    /// matches its type name exactly.
    /// </summary>
    public const int AchievementFulfilled = 0;
    public const int AchievementParameterToAdd = 1;
    public const int AchievementType = 2;
    public const int AchievementUpdateRequest = 3;
    public const int AchievementValueToAdd = 4;
    /// <summary>
    /// Indices 5 to 14 map to types under CodeBase.Gameplay.Bosses, spread over
    /// Challenge.ElectricTwins, FishermenTown.Tormentress, PlaceOfOrigin.FirstHero,
    /// TheOldMill.LeechPrince and TheOldMill.MasterOfTheMill. These sit under the CodeBase root,
    /// while the later boss entries from 31 onward come from a Gameplay root with no CodeBase
    /// prefix.
    /// </summary>
    public const int ElectricTwinsBoss = 5;
    public const int TormentressBoss = 6;
    public const int FirstHeroBoss = 7;
    public const int DrainedLife = 8;
    public const int SacrificeCount = 9;
    public const int ActiveElement = 10;
    public const int MasterOfTheMillBoss = 11;
    public const int MasterRaven = 12;
    public const int Transformed = 13;
    public const int VesselRaven = 14;
    /// <summary>
    /// Indices 15 to 18 map to the four types in Common.Timers.Cooldowns, with names that match the
    /// type names.
    /// </summary>
    public const int Cooldown = 15;
    public const int CooldownDuration = 16;
    public const int CooldownLeft = 17;
    public const int CooldownUp = 18;
    /// <summary>
    /// Indices 19 to 23 map to Common.Timers.Delays. Delay, DelayDuration and FrameDelay drop the
    /// Component suffix of DelayComponent, DelayDurationComponent and FrameDelayComponent.
    /// componentNames follows the constant names, so slot 19 holds "Delay" and not
    /// "DelayComponent"; matching a type's Name against that array would fail for these three.
    /// </summary>
    public const int Delay = 19;
    public const int DelayDuration = 20;
    public const int DelayedAction = 21;
    public const int FrameDelay = 22;
    public const int PromiseHandle = 23;
    /// <summary>
    /// Index 24 maps to Common.Timers.DestroyTimer.DestroyTimer, where the type has the same name
    /// as its namespace.
    /// </summary>
    public const int DestroyTimer = 24;
    /// <summary>
    /// Index 25 maps to GameActiveElementListenerComponent. It is the only type in this table
    /// declared outside any namespace, and its constant also drops the Component suffix.
    /// </summary>
    public const int GameActiveElementListener = 25;
    /// <summary>
    /// Indices 26 to 28 map to Gameplay.AffectableState. That namespace is distinct from
    /// Gameplay.EffectProcessing.AffectableState at 213 to 216, even though both end in
    /// AffectableState.
    /// </summary>
    public const int ParryHintActive = 26;
    public const int ReplenishingHp = 27;
    public const int ReplenishingStamina = 28;
    /// <summary>
    /// Indices 29 and 30 map to Gameplay.BehaviourModules.Tutorial.
    /// </summary>
    public const int TutorialDummy = 29;
    public const int TutorialTipsLanguageRefresh = 30;
    /// <summary>
    /// Indices 31 to 73 all map to Gameplay.Bosses or one of its sub-namespaces. Entries from the
    /// root namespace are split up, at 31 to 33, 42, 46 to 52 and 62 to 73, with the Challenge,
    /// Common, Magician and Midgets entries placed between them.
    /// </summary>
    public const int Boss = 31;
    public const int BossAdd = 32;
    public const int BossDependant = 33;
    /// <summary>
    /// Indices 34 to 38 map to Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.
    /// Here the nested namespace, not the type name, carries the Components suffix.
    /// </summary>
    public const int ElementSpiderBoss = 34;
    public const int SelfFreezeCount = 35;
    public const int UnderFireBurst = 36;
    public const int UnderIceBurst = 37;
    public const int UnderPoisonBurst = 38;
    /// <summary>
    /// Indices 39 to 41 map to Gameplay.Bosses.Challenge.PaperDragon, with names that match the
    /// types.
    /// </summary>
    public const int PaperDragonBoss = 39;
    public const int PaperDragonEye = 40;
    public const int PaperDragonWound = 41;
    public const int CleaningBossUp = 42;
    /// <summary>
    /// Indices 43 to 45 map to Gameplay.Bosses.Common. AllyPosition and TargetAllyPositions name
    /// AllyPositionComponent and TargetAllyPositionsComponent without the suffix, while CastIndex
    /// keeps its type name.
    /// </summary>
    public const int AllyPosition = 43;
    public const int CastIndex = 44;
    public const int TargetAllyPositions = 45;
    /// <summary>
    /// The five Entered…Phase entries sit at 46 to 50 in alphabetical order of their names, not in
    /// phase order: EnteredFifthPhase is 46, EnteredFirstPhase 47 and EnteredSecondPhase 49. Phase
    /// numbers therefore cannot be found by adding to an index.
    /// </summary>
    public const int EnteredFifthPhase = 46;
    public const int EnteredFirstPhase = 47;
    public const int EnteredFourthPhase = 48;
    public const int EnteredSecondPhase = 49;
    public const int EnteredThirdPhase = 50;
    /// <summary>
    /// The table has HpCondition entries only for the second to fifth phases, at 69, 71, 52 and 51.
    /// They are not adjacent to one another, and the fifth-phase entry again comes before the
    /// fourth.
    /// </summary>
    public const int FifthPhaseHpCondition = 51;
    public const int FourthPhaseHpCondition = 52;
    /// <summary>
    /// Indices 53 and 54 map to Gameplay.Bosses.Magician.
    /// </summary>
    public const int Disappeared = 53;
    public const int MagicianBoss = 54;
    /// <summary>
    /// Indices 55 to 61 map to Gameplay.Bosses.Midgets, with names that match the types.
    /// </summary>
    public const int ActiveSacrificeTarget = 55;
    public const int FailedLastHits = 56;
    public const int MidgetBoss = 57;
    public const int PlacedLastHit = 58;
    public const int Summon = 59;
    public const int TransfusingHealth = 60;
    public const int TransfusionCapHpPercents = 61;
    /// <summary>
    /// Indices 62 to 73 return to the Gameplay.Bosses root namespace, which ends the boss range at
    /// WaitingSetup, 73.
    /// </summary>
    public const int OpenerPlayed = 62;
    public const int PerformedAbility = 63;
    public const int PerformedAttack = 64;
    public const int PerformedCastPoint = 65;
    public const int PerformedSacrificialAttack = 66;
    /// <summary>
    /// Phase (67) and PhaseHpConditions (68) are separate components with separate slots, apart
    /// from the per-phase condition entries at 51, 52, 69 and 71.
    /// </summary>
    public const int Phase = 67;
    public const int PhaseHpConditions = 68;
    public const int SecondPhaseHpCondition = 69;
    public const int StartingSacrificialAttack = 70;
    public const int ThirdPhaseHpCondition = 71;
    public const int Transforming = 72;
    public const int WaitingSetup = 73;
    /// <summary>
    /// Indices 74 to 87 map to Gameplay.Combat.Attacks. Element is the only renamed entry in this
    /// range: slot 81 holds the name "Element" and the type ElementComponent.
    /// </summary>
    public const int AttackProjectile = 74;
    public const int AttackProjectileGuaranteed = 75;
    public const int AttackSpritesPath = 76;
    public const int Contacts = 77;
    public const int DamageAfterReductions = 78;
    public const int DamageGuaranteed = 79;
    public const int Effects = 80;
    public const int Element = 81;
    public const int GuaranteedEffects = 82;
    public const int HitCatcher = 83;
    public const int Origin = 84;
    public const int Radius = 85;
    public const int Ripostable = 86;
    public const int StrongAttack = 87;
    /// <summary>
    /// Indices 88 to 95 map to Gameplay.Combat.Parry. Staggered (94) names StaggeredComponent; the
    /// others match their types.
    /// </summary>
    public const int DisabledForRiposte = 88;
    public const int ParryAttributes = 89;
    public const int Parrying = 90;
    public const int ParrySpamFactor = 91;
    public const int ParryTarget = 92;
    public const int ParryWindow = 93;
    public const int Staggered = 94;
    public const int StartParryRequest = 95;
    /// <summary>
    /// Indices 96 to 197 map to Gameplay.Components. This is the largest block, with 102 entries.
    /// In it, Choices, DodgeSpell, Knowledge, LastDamageSource, Material, Projectile, QuestMark,
    /// Spell, Toughness, Transform and VibranceSpell drop the Component suffix of their types.
    /// </summary>
    public const int Active = 96;
    public const int Affectable = 97;
    public const int AffectableId = 98;
    public const int AffectableLink = 99;
    public const int AffectionFxPrefabPath = 100;
    public const int AliveUntilEffectUnapplied = 101;
    public const int Appearance = 102;
    public const int AscendingItem = 103;
    public const int BuildupBar = 104;
    public const int BuildupDisplay = 105;
    public const int CameraShake = 106;
    public const int Choices = 107;
    public const int CombatCursorHidden = 108;
    public const int Conductor = 109;
    public const int Cursor = 110;
    public const int Damage = 111;
    public const int DefencePivotScreenPosition = 112;
    public const int DefencePivotTransform = 113;
    public const int DefendingFromTarget = 114;
    public const int Destructed = 115;
    /// <summary>
    /// DodgeSpell (116) and DodgeSpellUsed (117) are separate slots with separate types,
    /// DodgeSpellComponent and DodgeSpellUsed. The cleanup system in this document groups entities
    /// by GameMatcher.DodgeSpellUsed, which is the component at slot 117 here.
    /// </summary>
    public const int DodgeSpell = 116;
    public const int DodgeSpellUsed = 117;
    public const int EffectPrototype = 118;
    public const int EnemyPack = 119;
    public const int EntityLink = 120;
    public const int FinishDefenceMode = 121;
    public const int FollowingPlayer = 122;
    public const int FollowingZone = 123;
    public const int FrontOrder = 124;
    public const int FrontOrderable = 125;
    public const int FullscreenDeathFx = 126;
    public const int FxChromaticAberration = 127;
    public const int FxColorize = 128;
    public const int FxId = 129;
    public const int FxPrefabPath = 130;
    public const int FxRipple = 131;
    public const int GameMonster = 132;
    public const int GameObj = 133;
    public const int HeatStep = 134;
    public const int Hero = 135;
    public const int HeroWeaponFx = 136;
    public const int HitDetector = 137;
    /// <summary>
    /// Id is 138 and maps to Gameplay.Components.Id. This is a component slot like any other, not
    /// an entity number.
    /// </summary>
    public const int Id = 138;
    public const int Killed = 139;
    public const int Knowledge = 140;
    public const int LastDamageSource = 141;
    public const int LastHeatAddedTime = 142;
    public const int LightShake = 143;
    public const int LocalPosition = 144;
    public const int LockedOnTarget = 145;
    public const int LockTarget = 146;
    public const int LockTargetMark = 147;
    public const int LockTargetParent = 148;
    public const int LockTargets = 149;
    public const int LongZoomLightShake = 150;
    public const int Material = 151;
    public const int MaxRage = 152;
    public const int MaxReached = 153;
    public const int MousePosition = 154;
    public const int NailedPointIgnored = 155;
    public const int Neutralized = 156;
    public const int NowFighting = 157;
    public const int Offset = 158;
    public const int OverheatBar = 159;
    public const int OverheatLevel = 160;
    public const int OverheatMax = 161;
    public const int OverheatWatcher = 162;
    public const int Paused = 163;
    public const int PivotScreenPosition = 164;
    public const int PivotTransform = 165;
    public const int PlayerRespawnRequest = 166;
    public const int Projectile = 167;
    /// <summary>
    /// Transform is 193 and maps to Gameplay.Components.TransformComponent. The name string at this
    /// slot is "Transform".
    /// </summary>
    public const int QuestMark = 168;
    public const int Rage = 169;
    public const int RageBar = 170;
    public const int Reached = 171;
    public const int ReadyForRiposteDamage = 172;
    public const int ReadyToVisualize = 173;
    public const int RubberDefenceMode = 174;
    public const int RubberMode = 175;
    public const int ScreenBorderFx = 176;
    public const int ShowStaminaBar = 177;
    public const int SoundFxPath = 178;
    public const int SpawnOnDeathPlayed = 179;
    public const int Spell = 180;
    public const int SpellId = 181;
    public const int SpellLink = 182;
    public const int StaminaBar = 183;
    public const int StartDefenceMode = 184;
    public const int StatusDisplay = 185;
    public const int Stopped = 186;
    public const int StrongShake = 187;
    public const int SuperStrongShake = 188;
    public const int SwitchTargetsLeft = 189;
    public const int SwitchTargetsRight = 190;
    public const int ToughDamageModifier = 191;
    public const int Toughness = 192;
    public const int Transform = 193;
    public const int UnlockTargets = 194;
    public const int VibranceSpell = 195;
    public const int WatchingSkillId = 196;
    public const int WorldPosition = 197;
    /// <summary>
    /// Index 198 is the single entry from Gameplay.Dialogs.StageDialogs.
    /// </summary>
    public const int Unskippable = 198;
    /// <summary>
    /// Indices 199 to 212 map to Gameplay.DirectedAttacks. DirectedAttackArray, DirectedAttackSetup
    /// and DirectedAttackStart name types ending in Component; the other eleven match their type
    /// names.
    /// </summary>
    public const int DirectedAttackArray = 199;
    public const int DirectedAttackId = 200;
    public const int DirectedAttackPrefab = 201;
    public const int DirectedAttackSetup = 202;
    public const int DirectedAttackStart = 203;
    public const int ExchangingDelays = 204;
    public const int ImpactSetup = 205;
    public const int InstantiatingPosition = 206;
    public const int LastShuffledPosition = 207;
    public const int MoveCompleted = 208;
    public const int PregeneratedDirectedAttackId = 209;
    public const int ShuffleRoundsStack = 210;
    public const int StartingPosition = 211;
    public const int StartShuffle = 212;
    /// <summary>
    /// Indices 213 to 216 map to Gameplay.EffectProcessing.AffectableState. All four constants drop
    /// the Component suffix: AttackBlockedComponent, EffectImmuneComponent, SilencedComponent and
    /// StunnedComponent.
    /// </summary>
    public const int AttackBlocked = 213;
    public const int EffectImmune = 214;
    public const int Silenced = 215;
    public const int Stunned = 216;
    /// <summary>
    /// Indices 217 to 223 map to Gameplay.EffectProcessing.Affection, with names that match the
    /// types.
    /// </summary>
    public const int BlowUpIfLethal = 217;
    public const int DamageDealt = 218;
    public const int Electric = 219;
    public const int ImmunityIgnored = 220;
    public const int MutedSounds = 221;
    public const int Pure = 222;
    public const int ValueHidden = 223;
    /// <summary>
    /// Indices 224 to 228 map to Gameplay.EffectProcessing.Common.EffectComponents. As with
    /// ElementSpider, the Components suffix belongs to the namespace, not to the types.
    /// </summary>
    public const int EffectLink = 224;
    public const int Period = 225;
    public const int Producer = 226;
    public const int Target = 227;
    public const int TimeSinceLastTick = 228;
    /// <summary>
    /// Indices 229 to 237 map to Gameplay.Spellcast. Succeeded, at 237, is the highest index in the
    /// table, one less than TotalComponents.
    /// </summary>
    public const int Cast = 229;
    public const int CastDuration = 230;
    public const int Casting = 231;
    public const int CastLeft = 232;
    public const int ConductorEvent = 233;
    public const int EndCasting = 234;
    public const int Interrupted = 235;
    public const int StartCasting = 236;
    public const int Succeeded = 237;

    /// <summary>
    /// Equals the number of index constants, 238, and the length both arrays must have. Because
    /// indices start at 0, a new component takes the value 238, goes at the end of both arrays, and
    /// raises this value to 239; inserting one in the middle renumbers every entry after it.
    /// </summary>
    public const int TotalComponents = 238;

    /// <summary>
    /// Slot i holds the constant name for index i, which is not always the type name. For example,
    /// slot 19 is "Delay" while componentTypes[19] is DelayComponent. static readonly fixes only
    /// the array reference, so the elements themselves can still be assigned.
    /// </summary>
    public static readonly string[] componentNames = {
        "AchievementFulfilled",
        "AchievementParameterToAdd",
        "AchievementType",
        "AchievementUpdateRequest",
        "AchievementValueToAdd",
        "ElectricTwinsBoss",
        "TormentressBoss",
        "FirstHeroBoss",
        "DrainedLife",
        "SacrificeCount",
        "ActiveElement",
        "MasterOfTheMillBoss",
        "MasterRaven",
        "Transformed",
        "VesselRaven",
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
        "GameActiveElementListener",
        "ParryHintActive",
        "ReplenishingHp",
        "ReplenishingStamina",
        "TutorialDummy",
        "TutorialTipsLanguageRefresh",
        "Boss",
        "BossAdd",
        "BossDependant",
        "ElementSpiderBoss",
        "SelfFreezeCount",
        "UnderFireBurst",
        "UnderIceBurst",
        "UnderPoisonBurst",
        "PaperDragonBoss",
        "PaperDragonEye",
        "PaperDragonWound",
        "CleaningBossUp",
        "AllyPosition",
        "CastIndex",
        "TargetAllyPositions",
        "EnteredFifthPhase",
        "EnteredFirstPhase",
        "EnteredFourthPhase",
        "EnteredSecondPhase",
        "EnteredThirdPhase",
        "FifthPhaseHpCondition",
        "FourthPhaseHpCondition",
        "Disappeared",
        "MagicianBoss",
        "ActiveSacrificeTarget",
        "FailedLastHits",
        "MidgetBoss",
        "PlacedLastHit",
        "Summon",
        "TransfusingHealth",
        "TransfusionCapHpPercents",
        "OpenerPlayed",
        "PerformedAbility",
        "PerformedAttack",
        "PerformedCastPoint",
        "PerformedSacrificialAttack",
        "Phase",
        "PhaseHpConditions",
        "SecondPhaseHpCondition",
        "StartingSacrificialAttack",
        "ThirdPhaseHpCondition",
        "Transforming",
        "WaitingSetup",
        "AttackProjectile",
        "AttackProjectileGuaranteed",
        "AttackSpritesPath",
        "Contacts",
        "DamageAfterReductions",
        "DamageGuaranteed",
        "Effects",
        "Element",
        "GuaranteedEffects",
        "HitCatcher",
        "Origin",
        "Radius",
        "Ripostable",
        "StrongAttack",
        "DisabledForRiposte",
        "ParryAttributes",
        "Parrying",
        "ParrySpamFactor",
        "ParryTarget",
        "ParryWindow",
        "Staggered",
        "StartParryRequest",
        "Active",
        "Affectable",
        "AffectableId",
        "AffectableLink",
        "AffectionFxPrefabPath",
        "AliveUntilEffectUnapplied",
        "Appearance",
        "AscendingItem",
        "BuildupBar",
        "BuildupDisplay",
        "CameraShake",
        "Choices",
        "CombatCursorHidden",
        "Conductor",
        "Cursor",
        "Damage",
        "DefencePivotScreenPosition",
        "DefencePivotTransform",
        "DefendingFromTarget",
        "Destructed",
        "DodgeSpell",
        "DodgeSpellUsed",
        "EffectPrototype",
        "EnemyPack",
        "EntityLink",
        "FinishDefenceMode",
        "FollowingPlayer",
        "FollowingZone",
        "FrontOrder",
        "FrontOrderable",
        "FullscreenDeathFx",
        "FxChromaticAberration",
        "FxColorize",
        "FxId",
        "FxPrefabPath",
        "FxRipple",
        "GameMonster",
        "GameObj",
        "HeatStep",
        "Hero",
        "HeroWeaponFx",
        "HitDetector",
        "Id",
        "Killed",
        "Knowledge",
        "LastDamageSource",
        "LastHeatAddedTime",
        "LightShake",
        "LocalPosition",
        "LockedOnTarget",
        "LockTarget",
        "LockTargetMark",
        "LockTargetParent",
        "LockTargets",
        "LongZoomLightShake",
        "Material",
        "MaxRage",
        "MaxReached",
        "MousePosition",
        "NailedPointIgnored",
        "Neutralized",
        "NowFighting",
        "Offset",
        "OverheatBar",
        "OverheatLevel",
        "OverheatMax",
        "OverheatWatcher",
        "Paused",
        "PivotScreenPosition",
        "PivotTransform",
        "PlayerRespawnRequest",
        "Projectile",
        "QuestMark",
        "Rage",
        "RageBar",
        "Reached",
        "ReadyForRiposteDamage",
        "ReadyToVisualize",
        "RubberDefenceMode",
        "RubberMode",
        "ScreenBorderFx",
        "ShowStaminaBar",
        "SoundFxPath",
        "SpawnOnDeathPlayed",
        "Spell",
        "SpellId",
        "SpellLink",
        "StaminaBar",
        "StartDefenceMode",
        "StatusDisplay",
        "Stopped",
        "StrongShake",
        "SuperStrongShake",
        "SwitchTargetsLeft",
        "SwitchTargetsRight",
        "ToughDamageModifier",
        "Toughness",
        "Transform",
        "UnlockTargets",
        "VibranceSpell",
        "WatchingSkillId",
        "WorldPosition",
        "Unskippable",
        "DirectedAttackArray",
        "DirectedAttackId",
        "DirectedAttackPrefab",
        "DirectedAttackSetup",
        "DirectedAttackStart",
        "ExchangingDelays",
        "ImpactSetup",
        "InstantiatingPosition",
        "LastShuffledPosition",
        "MoveCompleted",
        "PregeneratedDirectedAttackId",
        "ShuffleRoundsStack",
        "StartingPosition",
        "StartShuffle",
        "AttackBlocked",
        "EffectImmune",
        "Silenced",
        "Stunned",
        "BlowUpIfLethal",
        "DamageDealt",
        "Electric",
        "ImmunityIgnored",
        "MutedSounds",
        "Pure",
        "ValueHidden",
        "EffectLink",
        "Period",
        "Producer",
        "Target",
        "TimeSinceLastTick",
        "Cast",
        "CastDuration",
        "Casting",
        "CastLeft",
        "ConductorEvent",
        "EndCasting",
        "Interrupted",
        "StartCasting",
        "Succeeded"
    };

    /// <summary>
    /// Slot i holds the type for index i, in the same order as componentNames. For example, slot 81
    /// is typeof(Gameplay.Combat.Attacks.ElementComponent) while componentNames[81] is "Element".
    /// The types come from the CodeBase.Gameplay, Common and Gameplay roots plus one type with no
    /// namespace, so only the full type name, not the short name or the name string, identifies a
    /// slot without doubt.
    /// </summary>
    public static readonly Type[] componentTypes = {
        typeof(CodeBase.Gameplay.Achievements.AchievementFulfilled),
        typeof(CodeBase.Gameplay.Achievements.AchievementParameterToAdd),
        typeof(CodeBase.Gameplay.Achievements.AchievementType),
        typeof(CodeBase.Gameplay.Achievements.AchievementUpdateRequest),
        typeof(CodeBase.Gameplay.Achievements.AchievementValueToAdd),
        typeof(CodeBase.Gameplay.Bosses.Challenge.ElectricTwins.ElectricTwinsBoss),
        typeof(CodeBase.Gameplay.Bosses.FishermenTown.Tormentress.TormentressBoss),
        typeof(CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.FirstHeroBoss),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.DrainedLife),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.LeechPrince.SacrificeCount),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.ActiveElement),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MasterOfTheMillBoss),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.MasterRaven),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.Transformed),
        typeof(CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill.VesselRaven),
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
        typeof(GameActiveElementListenerComponent),
        typeof(Gameplay.AffectableState.ParryHintActive),
        typeof(Gameplay.AffectableState.ReplenishingHp),
        typeof(Gameplay.AffectableState.ReplenishingStamina),
        typeof(Gameplay.BehaviourModules.Tutorial.TutorialDummy),
        typeof(Gameplay.BehaviourModules.Tutorial.TutorialTipsLanguageRefresh),
        typeof(Gameplay.Bosses.Boss),
        typeof(Gameplay.Bosses.BossAdd),
        typeof(Gameplay.Bosses.BossDependant),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.ElementSpiderBoss),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.SelfFreezeCount),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.UnderFireBurst),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.UnderIceBurst),
        typeof(Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents.UnderPoisonBurst),
        typeof(Gameplay.Bosses.Challenge.PaperDragon.PaperDragonBoss),
        typeof(Gameplay.Bosses.Challenge.PaperDragon.PaperDragonEye),
        typeof(Gameplay.Bosses.Challenge.PaperDragon.PaperDragonWound),
        typeof(Gameplay.Bosses.CleaningBossUp),
        typeof(Gameplay.Bosses.Common.AllyPositionComponent),
        typeof(Gameplay.Bosses.Common.CastIndex),
        typeof(Gameplay.Bosses.Common.TargetAllyPositionsComponent),
        typeof(Gameplay.Bosses.EnteredFifthPhase),
        typeof(Gameplay.Bosses.EnteredFirstPhase),
        typeof(Gameplay.Bosses.EnteredFourthPhase),
        typeof(Gameplay.Bosses.EnteredSecondPhase),
        typeof(Gameplay.Bosses.EnteredThirdPhase),
        typeof(Gameplay.Bosses.FifthPhaseHpCondition),
        typeof(Gameplay.Bosses.FourthPhaseHpCondition),
        typeof(Gameplay.Bosses.Magician.Disappeared),
        typeof(Gameplay.Bosses.Magician.MagicianBoss),
        typeof(Gameplay.Bosses.Midgets.ActiveSacrificeTarget),
        typeof(Gameplay.Bosses.Midgets.FailedLastHits),
        typeof(Gameplay.Bosses.Midgets.MidgetBoss),
        typeof(Gameplay.Bosses.Midgets.PlacedLastHit),
        typeof(Gameplay.Bosses.Midgets.Summon),
        typeof(Gameplay.Bosses.Midgets.TransfusingHealth),
        typeof(Gameplay.Bosses.Midgets.TransfusionCapHpPercents),
        typeof(Gameplay.Bosses.OpenerPlayed),
        typeof(Gameplay.Bosses.PerformedAbility),
        typeof(Gameplay.Bosses.PerformedAttack),
        typeof(Gameplay.Bosses.PerformedCastPoint),
        typeof(Gameplay.Bosses.PerformedSacrificialAttack),
        typeof(Gameplay.Bosses.Phase),
        typeof(Gameplay.Bosses.PhaseHpConditions),
        typeof(Gameplay.Bosses.SecondPhaseHpCondition),
        typeof(Gameplay.Bosses.StartingSacrificialAttack),
        typeof(Gameplay.Bosses.ThirdPhaseHpCondition),
        typeof(Gameplay.Bosses.Transforming),
        typeof(Gameplay.Bosses.WaitingSetup),
        typeof(Gameplay.Combat.Attacks.AttackProjectile),
        typeof(Gameplay.Combat.Attacks.AttackProjectileGuaranteed),
        typeof(Gameplay.Combat.Attacks.AttackSpritesPath),
        typeof(Gameplay.Combat.Attacks.Contacts),
        typeof(Gameplay.Combat.Attacks.DamageAfterReductions),
        typeof(Gameplay.Combat.Attacks.DamageGuaranteed),
        typeof(Gameplay.Combat.Attacks.Effects),
        typeof(Gameplay.Combat.Attacks.ElementComponent),
        typeof(Gameplay.Combat.Attacks.GuaranteedEffects),
        typeof(Gameplay.Combat.Attacks.HitCatcher),
        typeof(Gameplay.Combat.Attacks.Origin),
        typeof(Gameplay.Combat.Attacks.Radius),
        typeof(Gameplay.Combat.Attacks.Ripostable),
        typeof(Gameplay.Combat.Attacks.StrongAttack),
        typeof(Gameplay.Combat.Parry.DisabledForRiposte),
        typeof(Gameplay.Combat.Parry.ParryAttributes),
        typeof(Gameplay.Combat.Parry.Parrying),
        typeof(Gameplay.Combat.Parry.ParrySpamFactor),
        typeof(Gameplay.Combat.Parry.ParryTarget),
        typeof(Gameplay.Combat.Parry.ParryWindow),
        typeof(Gameplay.Combat.Parry.StaggeredComponent),
        typeof(Gameplay.Combat.Parry.StartParryRequest),
        typeof(Gameplay.Components.Active),
        typeof(Gameplay.Components.Affectable),
        typeof(Gameplay.Components.AffectableId),
        typeof(Gameplay.Components.AffectableLink),
        typeof(Gameplay.Components.AffectionFxPrefabPath),
        typeof(Gameplay.Components.AliveUntilEffectUnapplied),
        typeof(Gameplay.Components.Appearance),
        typeof(Gameplay.Components.AscendingItem),
        typeof(Gameplay.Components.BuildupBar),
        typeof(Gameplay.Components.BuildupDisplay),
        typeof(Gameplay.Components.CameraShake),
        typeof(Gameplay.Components.ChoicesComponent),
        typeof(Gameplay.Components.CombatCursorHidden),
        typeof(Gameplay.Components.Conductor),
        typeof(Gameplay.Components.Cursor),
        typeof(Gameplay.Components.Damage),
        typeof(Gameplay.Components.DefencePivotScreenPosition),
        typeof(Gameplay.Components.DefencePivotTransform),
        typeof(Gameplay.Components.DefendingFromTarget),
        typeof(Gameplay.Components.Destructed),
        typeof(Gameplay.Components.DodgeSpellComponent),
        typeof(Gameplay.Components.DodgeSpellUsed),
        typeof(Gameplay.Components.EffectPrototype),
        typeof(Gameplay.Components.EnemyPack),
        typeof(Gameplay.Components.EntityLink),
        typeof(Gameplay.Components.FinishDefenceMode),
        typeof(Gameplay.Components.FollowingPlayer),
        typeof(Gameplay.Components.FollowingZone),
        typeof(Gameplay.Components.FrontOrder),
        typeof(Gameplay.Components.FrontOrderable),
        typeof(Gameplay.Components.FullscreenDeathFx),
        typeof(Gameplay.Components.FxChromaticAberration),
        typeof(Gameplay.Components.FxColorize),
        typeof(Gameplay.Components.FxId),
        typeof(Gameplay.Components.FxPrefabPath),
        typeof(Gameplay.Components.FxRipple),
        typeof(Gameplay.Components.GameMonster),
        typeof(Gameplay.Components.GameObj),
        typeof(Gameplay.Components.HeatStep),
        typeof(Gameplay.Components.Hero),
        typeof(Gameplay.Components.HeroWeaponFx),
        typeof(Gameplay.Components.HitDetector),
        typeof(Gameplay.Components.Id),
        typeof(Gameplay.Components.Killed),
        typeof(Gameplay.Components.KnowledgeComponent),
        typeof(Gameplay.Components.LastDamageSourceComponent),
        typeof(Gameplay.Components.LastHeatAddedTime),
        typeof(Gameplay.Components.LightShake),
        typeof(Gameplay.Components.LocalPosition),
        typeof(Gameplay.Components.LockedOnTarget),
        typeof(Gameplay.Components.LockTarget),
        typeof(Gameplay.Components.LockTargetMark),
        typeof(Gameplay.Components.LockTargetParent),
        typeof(Gameplay.Components.LockTargets),
        typeof(Gameplay.Components.LongZoomLightShake),
        typeof(Gameplay.Components.MaterialComponent),
        typeof(Gameplay.Components.MaxRage),
        typeof(Gameplay.Components.MaxReached),
        typeof(Gameplay.Components.MousePosition),
        typeof(Gameplay.Components.NailedPointIgnored),
        typeof(Gameplay.Components.Neutralized),
        typeof(Gameplay.Components.NowFighting),
        typeof(Gameplay.Components.Offset),
        typeof(Gameplay.Components.OverheatBar),
        typeof(Gameplay.Components.OverheatLevel),
        typeof(Gameplay.Components.OverheatMax),
        typeof(Gameplay.Components.OverheatWatcher),
        typeof(Gameplay.Components.Paused),
        typeof(Gameplay.Components.PivotScreenPosition),
        typeof(Gameplay.Components.PivotTransform),
        typeof(Gameplay.Components.PlayerRespawnRequest),
        typeof(Gameplay.Components.ProjectileComponent),
        typeof(Gameplay.Components.QuestMarkComponent),
        typeof(Gameplay.Components.Rage),
        typeof(Gameplay.Components.RageBar),
        typeof(Gameplay.Components.Reached),
        typeof(Gameplay.Components.ReadyForRiposteDamage),
        typeof(Gameplay.Components.ReadyToVisualize),
        typeof(Gameplay.Components.RubberDefenceMode),
        typeof(Gameplay.Components.RubberMode),
        typeof(Gameplay.Components.ScreenBorderFx),
        typeof(Gameplay.Components.ShowStaminaBar),
        typeof(Gameplay.Components.SoundFxPath),
        typeof(Gameplay.Components.SpawnOnDeathPlayed),
        typeof(Gameplay.Components.SpellComponent),
        typeof(Gameplay.Components.SpellId),
        typeof(Gameplay.Components.SpellLink),
        typeof(Gameplay.Components.StaminaBar),
        typeof(Gameplay.Components.StartDefenceMode),
        typeof(Gameplay.Components.StatusDisplay),
        typeof(Gameplay.Components.Stopped),
        typeof(Gameplay.Components.StrongShake),
        typeof(Gameplay.Components.SuperStrongShake),
        typeof(Gameplay.Components.SwitchTargetsLeft),
        typeof(Gameplay.Components.SwitchTargetsRight),
        typeof(Gameplay.Components.ToughDamageModifier),
        typeof(Gameplay.Components.ToughnessComponent),
        typeof(Gameplay.Components.TransformComponent),
        typeof(Gameplay.Components.UnlockTargets),
        typeof(Gameplay.Components.VibranceSpellComponent),
        typeof(Gameplay.Components.WatchingSkillId),
        typeof(Gameplay.Components.WorldPosition),
        typeof(Gameplay.Dialogs.StageDialogs.Unskippable),
        typeof(Gameplay.DirectedAttacks.DirectedAttackArrayComponent),
        typeof(Gameplay.DirectedAttacks.DirectedAttackId),
        typeof(Gameplay.DirectedAttacks.DirectedAttackPrefab),
        typeof(Gameplay.DirectedAttacks.DirectedAttackSetupComponent),
        typeof(Gameplay.DirectedAttacks.DirectedAttackStartComponent),
        typeof(Gameplay.DirectedAttacks.ExchangingDelays),
        typeof(Gameplay.DirectedAttacks.ImpactSetup),
        typeof(Gameplay.DirectedAttacks.InstantiatingPosition),
        typeof(Gameplay.DirectedAttacks.LastShuffledPosition),
        typeof(Gameplay.DirectedAttacks.MoveCompleted),
        typeof(Gameplay.DirectedAttacks.PregeneratedDirectedAttackId),
        typeof(Gameplay.DirectedAttacks.ShuffleRoundsStack),
        typeof(Gameplay.DirectedAttacks.StartingPosition),
        typeof(Gameplay.DirectedAttacks.StartShuffle),
        typeof(Gameplay.EffectProcessing.AffectableState.AttackBlockedComponent),
        typeof(Gameplay.EffectProcessing.AffectableState.EffectImmuneComponent),
        typeof(Gameplay.EffectProcessing.AffectableState.SilencedComponent),
        typeof(Gameplay.EffectProcessing.AffectableState.StunnedComponent),
        typeof(Gameplay.EffectProcessing.Affection.BlowUpIfLethal),
        typeof(Gameplay.EffectProcessing.Affection.DamageDealt),
        typeof(Gameplay.EffectProcessing.Affection.Electric),
        typeof(Gameplay.EffectProcessing.Affection.ImmunityIgnored),
        typeof(Gameplay.EffectProcessing.Affection.MutedSounds),
        typeof(Gameplay.EffectProcessing.Affection.Pure),
        typeof(Gameplay.EffectProcessing.Affection.ValueHidden),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.EffectLink),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Period),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Producer),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.Target),
        typeof(Gameplay.EffectProcessing.Common.EffectComponents.TimeSinceLastTick),
        typeof(Gameplay.Spellcast.Cast),
        typeof(Gameplay.Spellcast.CastDuration),
        typeof(Gameplay.Spellcast.Casting),
        typeof(Gameplay.Spellcast.CastLeft),
        typeof(Gameplay.Spellcast.ConductorEvent),
        typeof(Gameplay.Spellcast.EndCasting),
        typeof(Gameplay.Spellcast.Interrupted),
        typeof(Gameplay.Spellcast.StartCasting),
        typeof(Gameplay.Spellcast.Succeeded)
    };
}
