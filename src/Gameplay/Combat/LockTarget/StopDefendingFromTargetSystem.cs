/*
 * Handles FinishDefenceMode requests. For each request, it clears DefendingFromTarget on every
 * entity that is both locked on and being defended from. It then deactivates the DefendFromTarget
 * cursor mode on the shared mode stack and destroys the request. Clearing the flag is what lets
 * RemoveRubberDefenceModeOnTargetDefenceRemoveSystem drop the defence rubber mode.
 */
using System.Collections.Generic;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
  public class StopDefendingFromTargetSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToStopDefendFrom;
    private readonly IGroup<GameEntity> _finishDefenceRequests;
    private readonly List<GameEntity> _targetsBuffer;
    private readonly RubberStickCursorMode _cursorFocusTargetMode;
    private readonly StickCursorModeStack _modeStack;

    public StopDefendingFromTargetSystem(GameContext game, 
      StickCursorModeStack modeStack,
      [Inject(Id = "DefendFromTarget")] RubberStickCursorMode cursorFocusTargetMode)
    {
      _modeStack = modeStack;
      _cursorFocusTargetMode = cursorFocusTargetMode;
      _finishDefenceRequests = game.GetGroup(GameMatcher.FinishDefenceMode);

      _targetsToStopDefendFrom = game.GetGroup(GameMatcher
        .AllOf(GameMatcher.LockedOnTarget, GameMatcher.DefendingFromTarget));

      _targetsBuffer = new List<GameEntity>(1);
    }

    public override void Execute()
    {
      foreach (GameEntity request in _finishDefenceRequests.GetEntities(Buffer))
      {
        // Entities leave the group as their flag is cleared, so they are copied into a buffer
        // before the loop.
        foreach (GameEntity target in _targetsToStopDefendFrom.GetEntities(_targetsBuffer))
          target.isDefendingFromTarget = false;

        // Runs once per request, even when no target matched.
        _modeStack.Deactivate(_cursorFocusTargetMode);
          
        request.Destroy();
      }
    }
  }
}
