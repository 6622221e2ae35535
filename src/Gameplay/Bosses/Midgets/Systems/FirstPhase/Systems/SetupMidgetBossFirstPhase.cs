/*
 * Runs the one-time first-phase setup for each midget boss that has entered phase one and is
 * waiting for setup. It instantiates the setup prefab under the boss and stores it on a
 * boss-dependant entity. It then initializes the ability picker from the prefab's sequence graph
 * and creates one ability entity each for summon, sacrifice, pike, devastate, enhanced pike and
 * projectile throw. Finally it hooks the bubble trigger and moves the vacant summon spots.
 * Clearing WaitingSetup keeps the boss from being set up again, and an empty entity with
 * NextAbilityNodeRequest is created to start the ability sequence.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.View.Controllers.Enemies;
using CodeBase.Infrastructure.Systems;
using Common.Extensions;
using Common.Timers.Cooldowns;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.Midgets.Behaviours;
using Gameplay.Projectiles.Views;
using Infrastructure.Injection;
using UnityEngine;
using static Assets.CodeBase.Infrastructure.Injected;

namespace Gameplay.Bosses.Midgets.Systems.FirstPhase.Systems
{
  public class SetupMidgetBossFirstPhase : BufferedExecuteSystem<GameEntity>
  {
    /// <summary>
    /// Starting cooldown of the sacrifice ability.
    /// </summary>
    public const float SacrificeAttackDelayBase = 2f;

    private const string SetupPrefPath = "Gameplay/Enemies/Midgets/boss/setup";
    /// <summary>
    /// Only colliders with this tag on the bubble trigger cause a fireball.
    /// </summary>
    private const string BubbleTag = "BubbleTrigger";

    private const float SacrificeDamageBase = 666f;
    private const float CancelStartChanceBase = 0.5f;
    /// <summary>
    /// Passed to the sacrifice ability as its MaxCancelledAttacks value.
    /// </summary>
    private const int MaxCancelledAttacks = 3;

    private readonly LazyResolve<EnemyPackController> _enemyPack;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IBossAbilityPicker _bossAbilityPicker;

    public SetupMidgetBossFirstPhase(
      GameContext game,
      LazyResolve<EnemyPackController> enemyPack,
      IBossAbilityPicker bossAbilityPicker)
    {
      _enemyPack = enemyPack;
      _bossAbilityPicker = bossAbilityPicker;

      _bosses = game.GetGroup(GameMatcher.AllOf(
        GameMatcher.MidgetBoss,
        GameMatcher.EnteredFirstPhase,
        GameMatcher.Transform,
        GameMatcher.WaitingSetup)
      );
    }

    public override void Execute()
    {
      // Iterates a buffered copy because clearing WaitingSetup drops the boss from the group
      // during the loop.
      foreach (var boss in _bosses.GetEntities(Buffer))
      {
        var setup = InitSetupEntity(boss);
        _bossAbilityPicker.Initialize(setup.AbilitySequenceGraph, boss.Affectable);
        SetupSummonAbility(boss.Affectable);
        SetupSacrificeAttack(boss.Affectable);
        SetupPikeAttack(boss.Affectable);
        SetupDevastateAbility(boss.Affectable);
        SetupEnhancedPikeAttackAbility(boss.Affectable);
        SetupThrowProjectile(boss.Affectable);
        SetupBubbleTrigger(setup);
        SetupSummonSpots(setup);

        // Starts the boss's failed last-hit count at zero for this phase.
        boss.ReplaceFailedLastHits(0);
        boss.isWaitingSetup = false;

        CreateBossEntity
          .Empty()
          .isNextAbilityNodeRequest = true;
      }
    }

    private static void SetupPikeAttack(IAffectable bossAffectable)
    {
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .isPikeAttackAbility = true;
    }

    private void SetupSummonSpots(MidgetBossSetup setup)
    {
      // Moves the i-th vacant pack spot onto the i-th spot in the setup prefab. The prefab
      // therefore needs at least as many spots as there are vacancies, or the index goes out of
      // range.
      Transform[] empties = _enemyPack.Value.VacantSpots().ToArray();

      for (var i = 0; i < empties.Length; i++)
        empties[i].position = setup.SpotLocalPositions[i].position;
    }

    private static MidgetBossSetup InitSetupEntity(GameEntity boss)
    {
      // Loaded from Resources and parented to the boss transform, so the setup's trigger and spots
      // follow the boss.
      MidgetBossSetup setup = Instantiate(
        Resources.Load<MidgetBossSetup>(SetupPrefPath),
        boss.Transform);

      CreateBossEntity
        .AsBossDependant()
        .AddMidgetBossSetup(setup);

      return setup;
    }

    private void SetupDevastateAbility(IAffectable bossAffectable) =>
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .With(x => x.isDevastateAbility = true);

    private void SetupEnhancedPikeAttackAbility(IAffectable bossAffectable) =>
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .With(x => x.isEnhancedPikeAttackAbility = true);

    private void SetupThrowProjectile(IAffectable bossAffectable) =>
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .With(x => x.isThrowProjectileAbility = true);

    private void SetupSummonAbility(IAffectable bossAffectable) =>
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .AddSummonTypeIds(new[] {
          MonsterTypeId.HairyMidgetMutantSacrifice,
          MonsterTypeId.BaldMidgetMutantSacrifice })
        .With(x => x.isMinionSummonAbility = true);

    /// <summary>
    /// Starts with zero cancelled attacks, a cap of 3, a 2 cooldown, 666 damage and a 0.5 cancel
    /// chance. It is put on cooldown right away, so the sacrifice cannot fire the moment setup
    /// finishes.
    /// </summary>
    private void SetupSacrificeAttack(IAffectable bossAffectable) =>
      CreateBossEntity
        .AsBossAbility(bossAffectable)
        .AddCancelledAttacks(0)
        .AddMaxCancelledAttacks(MaxCancelledAttacks)
        .AddCooldown(SacrificeAttackDelayBase)
        .AddDamage(SacrificeDamageBase)
        .AddCancelAttackChance(CancelStartChanceBase)
        .With(x => x.isSacrificeAttackAbility = true)
        .PutOnCooldown();

    /// <summary>
    /// Each time a collider tagged BubbleTrigger enters the bubble trigger, an empty boss entity is
    /// created at the trigger's position and flagged ProjectileReadyToFall.
    /// BringDownFireballOnBubbleHitTriggerSystem turns that entity into a falling fireball.
    /// </summary>
    private static void SetupBubbleTrigger(MidgetBossSetup setup) =>
      setup.BubbleTrigger.OnTriggerEnter2d += collider =>
      {
        if (!collider.gameObject.CompareTag(BubbleTag))
          return;

        CreateBossEntity
          .Empty()
          .AddWorldPosition(setup.BubbleTrigger.transform.position)
          .With(x => x.isProjectileReadyToFall = true);
      };
  }
}
