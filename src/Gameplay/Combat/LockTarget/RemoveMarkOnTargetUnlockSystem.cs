/*
 * Destroys the lock marker object once an entity stops being locked on, undoing what
 * SpawnMarkOnTargetLockSystem created and stored.
 */
using System.Collections.Generic;
using Entitas;
using UnityEngine;

namespace Gameplay.Combat.LockTarget
{
  public class RemoveMarkOnTargetUnlockSystem : ReactiveSystem<GameEntity>
  {
    public RemoveMarkOnTargetUnlockSystem(GameContext game) : base(game)
    {
    }

    protected override ICollector<GameEntity> GetTrigger(IContext<GameEntity> context)
    {
      return context.CreateCollector(GameMatcher.LockedOnTarget.Removed());
    }

    /// <summary>
    /// The collector may hold entities that were locked again later in the same frame, so the flag
    /// is checked once more, and only entities that still hold a mark are processed.
    /// </summary>
    protected override bool Filter(GameEntity entity)
    {
      return entity.hasLockTargetMark && !entity.isLockedOnTarget;
    }

    protected override void Execute(List<GameEntity> unlockedTargets)
    {
      foreach (GameEntity entity in unlockedTargets)
      {
        // The Unity object is destroyed first, because removing the component drops the entity's
        // reference to it.
        UnityEngine.Object.Destroy(entity.LockTargetMark);
        entity.RemoveLockTargetMark();
      }
    }
  }
}
