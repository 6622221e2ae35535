/*
 * Puts bosses into the second phase as soon as their current HP percentage satisfies the
 * second-phase condition stored in PhaseHpConditions. Bosses without a second-phase entry are
 * passed over.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

using Gameplay.Bosses.PhaseConditions;

namespace Gameplay.Bosses.Common.PhaseChange {
  public class MonitorSecondPhaseEnterSystem : BufferedExecuteSystem<GameEntity> {
    private readonly IGroup<GameEntity> _bosses;
    public MonitorSecondPhaseEnterSystem(GameContext game) : base() {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable, GameMatcher.PhaseHpConditions)
        .NoneOf(GameMatcher.EnteredSecondPhase));
    }
    public override void Execute() {
      foreach(var boss in _bosses.GetEntities(Buffer)) {
        if (boss.PhaseHpConditions.TryGetValue(BossPhase.Second, out var condition)
            && condition.Satisfied(boss.Affectable.CurrentHpPercentage)) {
          boss.ReplacePhase(BossPhase.Second);
          // With this flag set the boss leaves the NoneOf group, so the phase change happens once.
          boss.isEnteredSecondPhase = true;
        }
      }
    }
  }
}
