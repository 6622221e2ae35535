/*
 * Tears down a boss fight when an entity gains the CleaningBossUp flag. For each such entity it
 * walks the boss-dependent game entities: summoned monsters are killed, and other dependants have
 * their GameObject destroyed only if they share the cleanup entity's Affectable. It then destroys
 * every boss-context dependant and pending ability request. Finally it tells the enemy pack
 * controller to kill its active pack, reset spot positions and recheck whether the battle is over,
 * and destroys the cleanup entity.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Enemies;
using Entitas;
using Gameplay.Components;
using Infrastructure.Injection;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses
{
  public class BossCleanupSystem : ReactiveSystem<GameEntity>
  {
    private readonly LazyResolve<EnemyPackController> _enemyPack;
    private readonly List<BossEntity> _dependantsBuffer = new(8);
    private readonly List<BossEntity> _requestsBuffer = new(4);
    private readonly List<GameEntity> _gameDependantsBuffer = new(8);
    private readonly IGroup<BossEntity> _bossDependants;
    private readonly IGroup<GameEntity> _gameBossDependants;
    private readonly IGroup<BossEntity> _abilityRequests;

    public BossCleanupSystem(GameContext game, BossContext bossContext,
      LazyResolve<EnemyPackController> enemyPack) : base(game)
    {
      _enemyPack = enemyPack;
      _bossDependants = bossContext.GetGroup(BossMatcher.BossDependant);
      _abilityRequests = bossContext.GetGroup(BossMatcher.NextAbilityNodeRequest);
      _gameBossDependants = game.GetGroup(GameMatcher.BossDependant);
    }

    /// <summary>
    /// The collector fires only when CleaningBossUp is added. Filter then drops entities that lost
    /// the flag before this system ran.
    /// </summary>
    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context) =>
      context.CreateCollector(GameMatcher.CleaningBossUp.Added());

    protected override bool Filter(GameEntity cleanup) =>
      cleanup.isCleaningBossUp;

    protected override void Execute(List<GameEntity> cleanups)
    {
      foreach (GameEntity bossCleanup in cleanups)
      {
        // GetEntities fills the reused buffer with a snapshot, so destroying entities inside the
        // loop doesn't change the list being walked.
        foreach (var gameDependant in _gameBossDependants.GetEntities(_gameDependantsBuffer))
        {
          if (gameDependant.isSummon && gameDependant.hasGameMonster)
          {
            gameDependant.GameMonster.KillMonster();
          }
          else if (gameDependant.hasGameObj && gameDependant.GameObj && gameDependant.hasAffectable)
          {
            // A dependant whose Affectable differs keeps its GameObject, but its entity is still
            // destroyed below.
            if (gameDependant.Affectable == bossCleanup.Affectable)
              GameObject.Destroy(gameDependant.GameObj);
          }
          
          // This runs for every dependant, whichever branch above was taken.
          if (gameDependant.IsSafeEnabled())
          {
            gameDependant.Destroy();
          }
        }

        foreach (var bossEntity in _bossDependants.GetEntities(_dependantsBuffer))
          bossEntity.Destroy();

        foreach (var request in _abilityRequests.GetEntities(_requestsBuffer))
          request.Destroy();

        _enemyPack.Value.KillActivePack();
        _enemyPack.Value.ResetSpotPositions();
        _enemyPack.Value.ForceCheckBattleFinish();
        bossCleanup.Destroy();
      }
    }
  }
}
