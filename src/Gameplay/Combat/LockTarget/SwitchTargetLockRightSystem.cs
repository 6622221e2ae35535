/*
 * Moves the target lock one step right on screen. Each SwitchTargetsRight request runs once over
 * every locked target. Among the unlocked LockTarget entities whose screen pivot lies strictly
 * right of that target, the one with the smallest squared screen distance takes the lock, and the
 * old target loses it. These flag changes trigger the marker and rubber-mode systems. The request
 * is destroyed even when nothing lies to the right.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay.Combat.LockTarget
{
  public class SwitchTargetLockRightSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToLockOn;
    private readonly IGroup<GameEntity> _targetsLocked;
    private readonly IGroup<GameEntity> _switchTargetRightRequest;
    private readonly List<GameEntity> _targetsBuffer;
    private readonly List<GameEntity> _lockedTargetsBuffer;

    public SwitchTargetLockRightSystem(GameContext game)
    {
      _switchTargetRightRequest = game.GetGroup(GameMatcher.AllOf(GameMatcher.SwitchTargetsRight));

      _targetsToLockOn = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.LockTarget, GameMatcher.PivotScreenPosition)
        .NoneOf(GameMatcher.LockedOnTarget));

      _targetsLocked = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.LockTarget, GameMatcher.LockedOnTarget, GameMatcher.PivotScreenPosition));

      _targetsBuffer = new List<GameEntity>();
      _lockedTargetsBuffer = new List<GameEntity>(1);
    }

    public override void Execute()
    {
      foreach (GameEntity request in _switchTargetRightRequest.GetEntities(Buffer))
      {
        foreach (GameEntity lockedTarget in _targetsLocked.GetEntities(_lockedTargetsBuffer))
        {
          // Candidates are read again for each locked target, so they reflect any switch already
          // made in this loop.
          var targetsToLockOn = _targetsToLockOn.GetEntities(_targetsBuffer);
          if (targetsToLockOn.Any())
          {
            // Example: for a lock at (500, 300), the candidates (600, 300), (800, 300) and (400,
            // 300) give the following: the last is not to the right, and the squared distances of
            // the others are 10000 and 90000, so (600, 300) wins.
            GameEntity targetToLockOn = targetsToLockOn
              .Where(x => x.PivotScreenPosition.x > lockedTarget.PivotScreenPosition.x)
              .OrderBy(x => (x.PivotScreenPosition - lockedTarget.PivotScreenPosition).sqrMagnitude)
              .FirstOrDefault();

            // Null when no candidate lies right of the lock, which then stays where it is.
            if (targetToLockOn is not null)
            {
              lockedTarget.isLockedOnTarget = false;
              targetToLockOn.isLockedOnTarget = true;
            }              
          }
        }

        request.Destroy();
      }
    }
  }
}
