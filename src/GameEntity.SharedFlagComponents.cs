/*
 * Holds one shared instance of each marker component a GameEntity can carry. The instances sit in
 * static readonly fields of this partial class, so one object per type can be handed to any number
 * of entities with no allocation per entity. Several of these types are shown as empty classes in
 * Gameplay.Components, including Active, FxRipple, FxChromaticAberration, HeroWeaponFx,
 * NailedPointIgnored and ProjectileComponent, so those carry no per-entity data. Each field is
 * created once when the class is initialized and is never reassigned, so its identity stays the
 * same for the whole run. The using directives let types from gameplay, boss, achievement and
 * tutorial namespaces be named here by their short names.
 */
using Entitas;
using CodeBase.Gameplay.Achievements;
using CodeBase.Gameplay.Bosses.Challenge.ElectricTwins;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill;
using Common.Timers.Cooldowns;
using Gameplay.AffectableState;
using Gameplay.BehaviourModules.Tutorial;
using Gameplay.Bosses;
using static Gameplay.Bosses.Challenge.ElementSpider.ElementSpiderComponents;
using Gameplay.Bosses.Challenge.PaperDragon;
using Gameplay.Bosses.Magician;
using Gameplay.Bosses.Midgets;
using Gameplay.Combat.Attacks;
using Gameplay.Combat.Parry;
using Gameplay.Components;
using Gameplay.DirectedAttacks;
using Gameplay.Dialogs.StageDialogs;
using Gameplay.EffectProcessing.Affection;
using Gameplay.EffectProcessing.AffectableState;
using Gameplay.Spellcast;
using UnityEngine;

// ReSharper disable InconsistentNaming

public sealed partial class GameEntity {

    /// <summary>
    /// Because the field is static, there is one object of this type for the whole process, and
    /// every holder of the reference sees the same object. Any value written onto it would show up
    /// on every entity that holds it. readonly only fixes the reference, not the contents of the
    /// object.
    /// </summary>
    static readonly StunnedComponent                               stunnedComponent = new StunnedComponent();
    static readonly EffectImmuneComponent                          effectImmuneComponent = new EffectImmuneComponent();
    static readonly AttackBlockedComponent                         attackBlockedComponent = new AttackBlockedComponent();

    /// <summary>
    /// Parrying and DisabledForRiposte follow the same single-instance rule. If either type ever
    /// gains a field, that value would be common to all entities holding this object, so such a
    /// type would need per-entity instances instead of a shared field.
    /// </summary>
    static readonly Parrying                                       parryingComponent = new Parrying();
    static readonly DisabledForRiposte                             disabledForRiposteComponent = new DisabledForRiposte();

    static readonly HitCatcher                                     hitCatcherComponent = new HitCatcher();
    static readonly AttackProjectileGuaranteed                     attackProjectileGuaranteedComponent = new AttackProjectileGuaranteed();
    static readonly DamageGuaranteed                               damageGuaranteedComponent = new DamageGuaranteed();
    static readonly StrongAttack                                   strongAttackComponent = new StrongAttack();

    /// <summary>
    /// Active is declared as an empty class in Gameplay.Components, so this instance carries no
    /// data. Whether the component is present or absent is the whole signal.
    /// </summary>
    static readonly Active                                         activeComponent = new Active();
    static readonly Killed                                         killedComponent = new Killed();
    static readonly NowFighting                                    nowFightingComponent = new NowFighting();
    static readonly LockTarget                                     lockTargetComponent = new LockTarget();
    static readonly LockedOnTarget                                 lockedOnTargetComponent = new LockedOnTarget();
    static readonly Reached                                        reachedComponent = new Reached();
    static readonly UnlockTargets                                  unlockTargetsComponent = new UnlockTargets();
    static readonly SuperStrongShake                               superStrongShakeComponent = new SuperStrongShake();
    static readonly StrongShake                                    strongShakeComponent = new StrongShake();
    static readonly NailedPointIgnored                             nailedPointIgnoredComponent = new NailedPointIgnored();
    /// <summary>
    /// The field names its type by the full namespace, so it binds to
    /// Gameplay.Components.Destructed whatever other same-named types the imported namespaces might
    /// declare.
    /// </summary>
    static readonly Gameplay.Components.Destructed                                     destructedComponent = new Gameplay.Components.Destructed();
    static readonly LongZoomLightShake                             longZoomLightShakeComponent = new LongZoomLightShake();
    static readonly Hero                                           heroComponent = new Hero();
    static readonly FollowingPlayer                                followingPlayerComponent = new FollowingPlayer();
    static readonly MaxReached                                     maxReachedComponent = new MaxReached();
    static readonly LightShake                                     lightShakeComponent = new LightShake();
    /// <summary>
    /// FxChromaticAberration and FxRipple are both empty classes, so one object of each can back
    /// any number of entities without their states mixing.
    /// </summary>
    static readonly FxChromaticAberration                          fxChromaticAberrationComponent = new FxChromaticAberration();
    static readonly FxRipple                                       fxRippleComponent = new FxRipple();
    static readonly CameraShake                                    cameraShakeComponent = new CameraShake();
    static readonly Neutralized                                    neutralizedComponent = new Neutralized();
    static readonly Casting                                        castingComponent = new Casting();
    static readonly ConductorEvent                                 conductorEventComponent = new ConductorEvent();
    static readonly EndCasting                                     endCastingComponent = new EndCasting();
    static readonly Succeeded                                      succeededComponent = new Succeeded();
    static readonly Interrupted                                    interruptedComponent = new Interrupted();
    /// <summary>
    /// Each named boss gets a marker type of its own in this list, separate from the common Boss
    /// marker further down, so the two kinds of flag can be present or absent on one entity
    /// independently.
    /// </summary>
    static readonly TormentressBoss                                tormentressBossComponent = new TormentressBoss();
    static readonly Cast                                           castComponent = new Cast();
    /// <summary>
    /// ProjectileComponent is declared with no members despite its Component suffix, so like the
    /// plain-named flags it holds no state of its own.
    /// </summary>
    static readonly ProjectileComponent                            projectileComponent = new ProjectileComponent();
    static readonly CooldownUp                                     cooldownUpComponent = new CooldownUp();
    static readonly OpenerPlayed                                   openerPlayedComponent = new OpenerPlayed();
    static readonly UnderFireBurst                                 underFireBurstComponent = new UnderFireBurst();
    static readonly UnderIceBurst                                  underIceBurstComponent = new UnderIceBurst();
    static readonly UnderPoisonBurst                               underPoisonBurstComponent = new UnderPoisonBurst();
    static readonly ElementSpiderBoss                              elementSpiderBossComponent = new ElementSpiderBoss();
    static readonly PerformedSacrificialAttack                     performedSacrificialAttackComponent = new PerformedSacrificialAttack();
    static readonly Boss                                           bossComponent = new Boss();
    static readonly BossDependant                                  bossDependantComponent = new BossDependant();
    static readonly PlayerRespawnRequest                           playerRespawnRequestComponent = new PlayerRespawnRequest();
    static readonly Summon                                         summonComponent = new Summon();
    static readonly PlacedLastHit                                  placedLastHitComponent = new PlacedLastHit();
    static readonly TransfusingHealth                              transfusingHealthComponent = new TransfusingHealth();
    static readonly LockTargets                                    lockTargetsComponent = new LockTargets();
    static readonly Disappeared                                    disappearedComponent = new Disappeared();
    static readonly CleaningBossUp                                 cleaningBossUpComponent = new CleaningBossUp();
    static readonly MagicianBoss                                   magicianBossComponent = new MagicianBoss();
    static readonly WaitingSetup                                   waitingSetupComponent = new WaitingSetup();
    static readonly Transforming                                   transformingComponent = new Transforming();
    /// <summary>
    /// The first through fifth phase flags are distinct types, so one entity may hold several at
    /// once. Nothing in this file orders them or removes an earlier phase when a later one is
    /// added.
    /// </summary>
    static readonly EnteredFirstPhase                              enteredFirstPhaseComponent = new EnteredFirstPhase();
    static readonly DefendingFromTarget                            defendingFromTargetComponent = new DefendingFromTarget();
    static readonly PerformedCastPoint                             performedCastPointComponent = new PerformedCastPoint();
    static readonly PerformedAttack                                performedAttackComponent = new PerformedAttack();
    static readonly SwitchTargetsRight                             switchTargetsRightComponent = new SwitchTargetsRight();
    static readonly SwitchTargetsLeft                              switchTargetsLeftComponent = new SwitchTargetsLeft();
    static readonly MoveCompleted                                  moveCompletedComponent = new MoveCompleted();
    static readonly PerformedAbility                               performedAbilityComponent = new PerformedAbility();
    static readonly EnteredSecondPhase                             enteredSecondPhaseComponent = new EnteredSecondPhase();
    static readonly EnteredThirdPhase                              enteredThirdPhaseComponent = new EnteredThirdPhase();
    static readonly FinishDefenceMode                              finishDefenceModeComponent = new FinishDefenceMode();
    static readonly EnteredFourthPhase                             enteredFourthPhaseComponent = new EnteredFourthPhase();
    static readonly DirectedAttackStartComponent                   directedAttackStartComponent = new DirectedAttackStartComponent();
    static readonly ExchangingDelays                               exchangingDelaysComponent = new ExchangingDelays();
    static readonly ElectricTwinsBoss                              electricTwinsBossComponent = new ElectricTwinsBoss();
    static readonly EnteredFifthPhase                              enteredFifthPhaseComponent = new EnteredFifthPhase();
    static readonly BossAdd                                        bossAddComponent = new BossAdd();
    static readonly PaperDragonBoss                                paperDragonBossComponent = new PaperDragonBoss();
    static readonly PaperDragonWound                               paperDragonWoundComponent = new PaperDragonWound();
    static readonly PaperDragonEye                                 paperDragonEyeComponent = new PaperDragonEye();
    static readonly MasterOfTheMillBoss                            masterOfTheMillBossComponent = new MasterOfTheMillBoss();
    static readonly Transformed                                    transformedComponent = new Transformed();
    static readonly MasterRaven                                    masterRavenComponent = new MasterRaven();
    static readonly VesselRaven                                    vesselRavenComponent = new VesselRaven();
    static readonly FirstHeroBoss                                  firstHeroBossComponent = new FirstHeroBoss();
    static readonly MidgetBoss                                     midgetBossComponent = new MidgetBoss();
    /// <summary>
    /// HeroWeaponFx is empty and is declared for both the Game and Effect contexts. This field is a
    /// member of GameEntity alone.
    /// </summary>
    static readonly HeroWeaponFx                                   heroWeaponFxComponent = new HeroWeaponFx();
    static readonly Unskippable                                    unskippableComponent = new Unskippable();

    static readonly Pure								pureComponent = new Pure();
		static readonly Electric   			electricComponent = new Electric();
    static readonly ImmunityIgnored immunityIgnoredComponent = new ImmunityIgnored();
    /// <summary>
    /// The full namespace fixes which BlowUpIfLethal type the field uses, in the same way as the
    /// qualified Destructed and DodgeSpellUsed fields.
    /// </summary>
    static readonly Gameplay.EffectProcessing.Affection.BlowUpIfLethal blowUpIfLethalComponent = new Gameplay.EffectProcessing.Affection.BlowUpIfLethal();
    static readonly ValueHidden valueHiddenComponent = new ValueHidden();

    static readonly EnemyPack enemyPackComponent = new EnemyPack();
    
    /// <summary>
    /// Written with its full namespace so the field uses Gameplay.Components.DodgeSpellUsed
    /// regardless of any other type with that short name in the imported namespaces.
    /// </summary>
    static readonly Gameplay.Components.DodgeSpellUsed              dodgeSpellUsedComponent = new Gameplay.Components.DodgeSpellUsed();
    static readonly AchievementFulfilled        achievementFulfilledComponent = new AchievementFulfilled();
    static readonly AchievementUpdateRequest    achievementUpdateRequestComponent = new AchievementUpdateRequest();
    static readonly TutorialDummy tutorialDummyComponent = new TutorialDummy();
    static readonly TutorialTipsLanguageRefresh tutorialTipsLanguageRefreshComponent = new TutorialTipsLanguageRefresh();
    /// <summary>
    /// The initializer is split over two lines for layout only; it is still one allocation, made
    /// once with the other static fields.
    /// </summary>
    static readonly AliveUntilEffectUnapplied aliveUntilEffectUnappliedComponent =
      new AliveUntilEffectUnapplied();
    static readonly MutedSounds mutedSoundsComponent =
      new MutedSounds();


    /// <summary>
    /// Regeneration and presentation flags; HP and stamina are separate types, so each can be on or
    /// off alone.
    /// </summary>
    /// <summary>
    /// Though the name suggests data, it is held as one shared instance, so it must carry no
    /// per-entity values.
    /// </summary>
    static readonly ParryAttributes parryAttributesComponent = new ParryAttributes();
    /// <summary>
    /// The trailing presentation flags keep the same rule as every field above: one object per
    /// type, created once, never replaced.
    /// </summary>
    static readonly ParryHintActive parryHintActiveComponent = new ParryHintActive();
    static readonly Paused pausedComponent = new Paused();
    static readonly CombatCursorHidden combatCursorHiddenComponent = new CombatCursorHidden();
}
