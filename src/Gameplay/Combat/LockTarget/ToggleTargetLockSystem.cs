/*
 * Handles LockTargets requests by locking onto the LockTarget entity whose screen pivot is nearest
 * the request's MousePosition. It then activates the FocusTarget cursor mode on the shared stack;
 * UnlockTargetSystem undoes both steps. The candidate group does not exclude entities that are
 * already locked. Each request is destroyed whether or not any candidate existed.
 */
using System.Collections.Generic;
using System.Linq;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
  public class ToggleTargetLockSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToLockOn;
    private readonly IGroup<GameEntity> _lockTargetsRequest;
    private readonly List<GameEntity> _targetsBuffer;
    private readonly RubberStickCursorMode _focusLockTargetMode;
    private readonly StickCursorModeStack _cursorModeStack;

    public ToggleTargetLockSystem(GameContext game, 
      StickCursorModeStack cursorModeStack,
      [Inject(Id = "FocusTarget")] RubberStickCursorMode focusLockTargetMode)
    {
      _cursorModeStack = cursorModeStack;
      _focusLockTargetMode = focusLockTargetMode;
      _lockTargetsRequest = game.GetGroup(GameMatcher.AllOf(GameMatcher.LockTargets));
      _targetsToLockOn = game.GetGroup(GameMatcher.AllOf(GameMatcher.LockTarget, GameMatcher.PivotScreenPosition));
      _targetsBuffer = new List<GameEntity>();
    }

    public override void Execute()
    {
      foreach (GameEntity lockTargetsRequest in _lockTargetsRequest.GetEntities(Buffer))
      {
        var targetsToLockOn = _targetsToLockOn.GetEntities(_targetsBuffer);
        if (targetsToLockOn.Any())
        {
          // Example: with the mouse at (100, 100), a pivot at (110, 100) has squared distance 100
          // and one at (100, 140) has 1600, so the first is locked. First cannot throw here,
          // because Any was checked.
          GameEntity targetToLockOn = targetsToLockOn
            .OrderBy(x => (x.PivotScreenPosition - lockTargetsRequest.MousePosition).sqrMagnitude)
            .First();

          // If the nearest entity is already locked, the generated flag setter leaves it unchanged
          // and no Added trigger fires, yet Activate still runs.
          targetToLockOn.isLockedOnTarget = true;
          _cursorModeStack.Activate(_focusLockTargetMode);
        }

        lockTargetsRequest.Destroy();
      }
    }
  }
}
