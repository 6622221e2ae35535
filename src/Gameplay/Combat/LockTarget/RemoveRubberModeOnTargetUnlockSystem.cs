/*
 * Removes RubberMode from an entity once its LockedOnTarget flag is cleared, undoing
 * SwitchRubberModeOnTargetLockSystem so that UpdateRubberPivotSystem stops feeding its pivot.
 */
using System.Collections.Generic;
using Entitas;

namespace Gameplay.Combat.LockTarget
{
  public class RemoveRubberModeOnTargetUnlockSystem : ReactiveSystem<GameEntity>
  {
    public RemoveRubberModeOnTargetUnlockSystem(GameContext game) : base(game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.LockedOnTarget.Removed());
    }

    /// <summary>
    /// Rechecks the flag, since a target switch may have locked the same entity again before
    /// execution.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
      return entity.hasRubberMode && !entity.isLockedOnTarget;
    }

    protected override void Execute(List<GameEntity> unlockedTargets)
    {
      foreach (GameEntity entity in unlockedTargets) 
        entity.RemoveRubberMode();
    }
  }
}
