/*
 * Enters the third phase for each boss whose current HP percentage satisfies the third-phase
 * condition in PhaseHpConditions. Iterating a buffered copy lets the flag change group membership
 * mid-loop.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

using Gameplay.Bosses.PhaseConditions;

namespace Gameplay.Bosses.Common.PhaseChange {
  public class MonitorThirdPhaseEnterSystem : BufferedExecuteSystem<GameEntity> {
    private readonly IGroup<GameEntity> _bosses;
    private readonly IGroup<GameEntity> _setups;
    public MonitorThirdPhaseEnterSystem(GameContext game) : base() {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable, GameMatcher.PhaseHpConditions)
        .NoneOf(GameMatcher.EnteredThirdPhase));
    }

    public override void Execute() {
      foreach (var boss in _bosses.GetEntities(Buffer)) {
        if (boss.PhaseHpConditions.TryGetValue(BossPhase.Third, out var condition)
                    && condition.Satisfied(boss.Affectable.CurrentHpPercentage)) {
          boss.ReplacePhase(BossPhase.Third);
          // Flagging the boss removes it from the NoneOf group, so later runs never re-enter phase
          // three.
          boss.isEnteredThirdPhase = true;
        }
      }
    }
  }
}
