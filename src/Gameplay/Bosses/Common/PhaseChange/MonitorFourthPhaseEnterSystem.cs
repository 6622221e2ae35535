/*
 * Moves bosses into the fourth phase when the fourth-phase entry of PhaseHpConditions is satisfied
 * by their current HP percentage. A boss lacking that entry is never switched by this system.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

using Gameplay.Bosses.PhaseConditions;

namespace Gameplay.Bosses.Common.PhaseChange {
  public class MonitorFourthPhaseEnterSystem : BufferedExecuteSystem<GameEntity> {
    private readonly IGroup<GameEntity> _bosses;
    public MonitorFourthPhaseEnterSystem(GameContext game) : base() {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable, GameMatcher.PhaseHpConditions)
        .NoneOf(GameMatcher.EnteredFourthPhase));
    }

    public override void Execute() {
      foreach (var boss in _bosses.GetEntities(Buffer)) {
        if (boss.PhaseHpConditions.TryGetValue(BossPhase.Fourth, out var condition)
                    && condition.Satisfied(boss.Affectable.CurrentHpPercentage)) {
          boss.ReplacePhase(BossPhase.Fourth);
          // The flag excludes the boss from the group, which keeps ReplacePhase from firing again
          // later.
          boss.isEnteredFourthPhase = true;
        }
      }
    }
  }
}
