/*
 * Switches bosses into the fifth phase once their current HP percentage satisfies the fifth-phase
 * condition in PhaseHpConditions. Bosses with no fifth-phase entry are skipped on every run.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

using Gameplay.Bosses.PhaseConditions;

namespace Gameplay.Bosses.Common.PhaseChange {
  public class MonitorFifthPhaseEnterSystem : BufferedExecuteSystem<GameEntity> {
    private readonly IGroup<GameEntity> _bosses;
    public MonitorFifthPhaseEnterSystem(GameContext game) : base() {
      _bosses = game.GetGroup(GameMatcher.AllOf(GameMatcher.Boss, GameMatcher.Affectable, GameMatcher.PhaseHpConditions)
        .NoneOf(GameMatcher.EnteredFifthPhase));
    }
    public override void Execute() {
      foreach(var boss in _bosses.GetEntities(Buffer)) {
        if (boss.PhaseHpConditions.TryGetValue(BossPhase.Fifth, out var condition)
            && condition.Satisfied(boss.Affectable.CurrentHpPercentage)) {
          boss.ReplacePhase(BossPhase.Fifth);
          // Setting this flag drops the boss from the NoneOf group, so the switch happens only
          // once.
          boss.isEnteredFifthPhase = true;
        }
      }
    }
  }
}
