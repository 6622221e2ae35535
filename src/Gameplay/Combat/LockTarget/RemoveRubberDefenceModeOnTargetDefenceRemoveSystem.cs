/*
 * Removes RubberDefenceMode from an entity once its DefendingFromTarget flag is cleared, undoing
 * SwitchDefenceRubberModeOnTargetDefenceSystem; after that, UpdateRubberDefencePivotSystem no
 * longer updates its pivot.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Combat.LockTarget
{
  public class RemoveRubberDefenceModeOnTargetDefenceRemoveSystem : ReactiveSystem<GameEntity>
  {
    public RemoveRubberDefenceModeOnTargetDefenceRemoveSystem(GameContext game) : base(game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.DefendingFromTarget.Removed());
    }

    /// <summary>
    /// Skips entities that were flagged again before this ran, and entities that never received a
    /// defence mode.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
      return entity.hasRubberDefenceMode && !entity.isDefendingFromTarget;
    }

    protected override void Execute(List<GameEntity> unlockedTargets)
    {
      foreach (GameEntity entity in unlockedTargets) 
        entity.RemoveRubberDefenceMode();
    }
  }
}
