/*
 * For each phase-two midget boss waiting for setup, it plays conductor ability 2 and marks the
 * boss as transforming. When that animation's frame callback fires, it swaps the boss to the
 * phase-two monster data with HP preserved and destroys active sequence pauses. Clearing
 * Transforming at that point is what DevastateOnSecondEnterPhaseSystem reacts to.
 */
using System;
using System.Collections.Generic;
using CodeBase.Infrastructure.Systems;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Entitas;
using UnityEngine;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class SetupMidgetBossSecondPhaseSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly EnemyRepository _enemyRepo;
    private readonly IGroup<GameEntity> _bosses;
    private readonly List<BossEntity> _buffer = new List<BossEntity>(1);
    private readonly IGroup<BossEntity> _sequencePauses;

    public SetupMidgetBossSecondPhaseSystem(GameContext game, BossContext boss, EnemyRepository enemyRepo)
    {
      _enemyRepo = enemyRepo;

      _bosses = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.MidgetBoss,
          GameMatcher.EnteredSecondPhase,
          GameMatcher.Transform,
          GameMatcher.Conductor,
          GameMatcher.GameMonster,
          GameMatcher.WaitingSetup)
      );

      _sequencePauses = boss.GetGroup(BossMatcher.AllOf(BossMatcher.SequencePause, BossMatcher.ActiveAbility));
    }

    public override void Execute()
    {
      // Buffered because clearing WaitingSetup removes the boss from the group.
      foreach (GameEntity boss in _bosses.GetEntities(Buffer))
      {
        RipOffCoat(boss);
        boss.isWaitingSetup = false;
        boss.isTransforming = true;
      }
    }

    private void RipOffCoat(GameEntity boss)
    {
      // The handler captures this boss, so the swap happens at the animation frame rather than
      // immediately.
      boss.Conductor.Ability2FrameCallback += () => InitializeSecondPhase(boss);
      boss.Conductor.PlayAbility(2);
    }

    private void InitializeSecondPhase(GameEntity boss)
    {
      // A boss that was disabled or died during the animation is left as is, and the callback
      // stays attached.
      if (!boss.isEnabled || boss.Affectable.IsDead)
        return;

      boss.isTransforming = false;
      // Assigning null drops all handlers, so the swap runs only once.
      boss.Conductor.Ability2FrameCallback = null;
      SwapMonsterPreservingCurrentHp(boss);

      foreach (BossEntity ability in _sequencePauses.GetEntities(_buffer))
        ability.Destroy();
    }

    private void SwapMonsterPreservingCurrentHp(GameEntity boss)
    {
      // Read before the swap and written back after it, so a boss at 400 HP keeps 400 whatever the
      // phase-two monster's own value is.
      float currentHp = boss.Affectable.CurrentHp;
      boss.GameMonster.SwapMonster(_enemyRepo.Get(MonsterTypeId.MidgetBossPhase2), true, true);
      boss.GameMonster.Monster.CurrentHp = currentHp;
    }
  }
}
