/*
 * Summons ally monsters once a boss has performed its ability. For each ready summon ability, a
 * boss-dependant summon point is used when its ally position matches the ability's and its spot is
 * vacant in the enemy pack. That point gets the summon effect and, after an optional delay, a
 * random monster of the ability's types, with loot and gold stripped. Ready and the boss's
 * PerformedAbility flag are cleared after each boss, whether or not a point was free.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics.Monsters;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.Enemies;
using Common;
using Common.Extensions;
using CodeBase.Gameplay.Bosses;
using CodeBase.Gameplay.Bosses.Common.Summon;
using CodeBase.Gameplay.Common;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.Injection;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.Common.Systems
{
  public class SummonSystem : BufferedExecuteSystem<BossEntity>
  {
    private const int OrderAdjustmentMonster = 0;
    private readonly LazyResolve<EnemyPackController> _enemyPack;
    private readonly EnemyRepository _enemyRepository;
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<BossEntity> _summonAbilities;
    private readonly IGroup<BossEntity> _summonPoints;
    private readonly List<GameEntity> _bossesBuffer;

    public SummonSystem(GameContext game, BossContext boss, LazyResolve<EnemyPackController> enemyPack,
      EnemyRepository enemyRepository)
    {
      _enemyPack = enemyPack;
      _enemyRepository = enemyRepository;
      _summonAbilities = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.AllySummonAbility, BossMatcher.ActiveAbility, BossMatcher.Ready,
        BossMatcher.SummonFx, BossMatcher.AllyPosition, BossMatcher.SummonTypeIds));
      _bosses = game.GetGroup(
        GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.PerformedAbility, GameMatcher.WorldPosition));
      _summonPoints = boss.GetGroup(BossMatcher.AllOf(
        BossMatcher.SummonPoint, BossMatcher.AllyPosition, BossMatcher.BossDependant));
      _bossesBuffer = new List<GameEntity>(1);
    }

    public override void Execute()
    {
      bool SpotFitsAllyAndIsVacant(BossEntity readySummon, BossEntity point) =>
        readySummon.AllyPosition == point.AllyPosition &&
        _enemyPack.Value.IsSpotVacant(point.SummonPoint.transform);

      foreach (BossEntity summon in _summonAbilities.GetEntities(Buffer))
      {
        foreach (GameEntity boss in _bosses.GetEntities(_bossesBuffer))
        {
          foreach (BossEntity point in _summonPoints)
          {
            // Ready is cleared after the first successful summon, so each ability uses at most one
            // point even when several points match.
            if (summon.isReady && SpotFitsAllyAndIsVacant(summon, point))
            {
              Summon(point.SummonPoint, summon.SummonTypeIds, summon.SummonFx,
                summon.hasDelayDuration
                  ? summon.DelayDuration
                  : 0);

              summon.isReady = false;
            }
          }

          boss.isPerformedAbility = false;
          // Ready is cleared here even when no point was vacant, so a failed summon is dropped
          // instead of being retried next frame.
          summon.isReady = false;
        }
      }
    }

    private void Summon(SummonPoint at, MonsterTypeId[] summonTypeIds, GameObject fxPref, float spawnDelay)
    {
      CreateFx(at, fxPref);

      Delay.For(spawnDelay).Done(() =>
      {
        // The point may be destroyed during the delay. In that case no monster is placed.
        if (at.IsDestroyedOrNull()) return;
        PlaceMonster(summonTypeIds.PickRandom(), at);
      });
    }

    private static void CreateFx(SummonPoint at, GameObject fxPref)
    {
      // Every renderer of the spawned effect is moved to the point's sorting layer. The summoned
      // monster's order is adjusted to the same layer.
      Renderer[] fxs = Object.Instantiate(fxPref, at.transform.position, Quaternion.identity)
        .GetComponentsInChildren<Renderer>();

      if (fxs.IsNullOrEmpty()) return;
      foreach (Renderer fx in fxs)
        fx.sortingLayerName = at.SortingLayer;
    }

    private void PlaceMonster(MonsterTypeId monsterTypeId, SummonPoint at)
    {
      bool turned = at.Turned;
      Transform atTransform = at.transform;

      // The pack's own order adjustment is skipped and replaced by AdjustOrder with offset zero on
      // the point's sorting layer. The minion is then flagged as summon and boss-dependant, shows
      // the simple HP bar view, and takes the point's ally position.
      _enemyPack.Value
        .SetupRegisteredAndActivate(PrepareMonster((int) monsterTypeId), atTransform, turned, adjustOrder: false)
        .AdjustOrder(OrderAdjustmentMonster, at.SortingLayer)
        .With(x => { x.MinionEntity.isSummon = true; })
        .With(x => { x.MinionEntity.isBossDependant = true; })
        .With(x => { x.EnemyUI.SimpleViewForHpBar = true; })
        .With(x => { x.MinionEntity.ReplaceAllyPosition(at.Ally); });
    }

    private Monster PrepareMonster(int id)
    {
      Monster monster = _enemyRepository.Get(id);
      // Loot is cleared and the gold reward is set to zero, so a summoned monster gives no
      // rewards.
      monster.Loot.Clear();
      monster.GoldReward = 0;
      return monster;
    }
  }
}
