/*
 * While no blood pool exists, moves any midget boss not yet in phase two whose HP percentage is at
 * or below 0.5 into phase two. It swaps the phase flags and sets WaitingSetup, so
 * SetupMidgetBossSecondPhaseSystem picks the boss up.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Bosses.Midgets.Systems.SecondPhase.Systems
{
  public class MonitorSecondPhaseEnterSystem : BufferedExecuteSystem<GameEntity>
  {
    private const float SecondPhaseHpPercThreshold = 0.5f;

    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<GameEntity> _setups;
    private readonly IGroup<BossEntity> _bloodPools;

    public MonitorSecondPhaseEnterSystem(GameContext game, BossContext midgetBoss)
    {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.MidgetBoss, GameMatcher.Affectable)
        .NoneOf(GameMatcher.EnteredSecondPhase));

      _bloodPools = midgetBoss.GetGroup(BossMatcher.BloodPool);
    }

    public override void Execute()
    {
      // A blood pool postpones the phase change until it is gone.
      if (_bloodPools.count > 0)
        return;

      foreach (GameEntity boss in _bosses.GetEntities(Buffer))
      {
        // A boss at 0.51 stays in phase one, while one at exactly 0.5 switches.
        if (boss.Affectable.CurrentHpPercentage > SecondPhaseHpPercThreshold)
          continue;

        boss.ReplacePhase(BossPhase.Second);
        boss.isEnteredFirstPhase = false;
        boss.isEnteredSecondPhase = true;
        boss.isWaitingSetup = true;
      }
    }
  }
}
