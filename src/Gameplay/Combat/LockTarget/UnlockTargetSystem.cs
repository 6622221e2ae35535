/*
 * Handles UnlockTargets requests. For each request, it clears LockedOnTarget on every locked
 * LockTarget entity, deactivates the FocusTarget cursor mode that ToggleTargetLockSystem
 * activated, and destroys the request. Clearing the flag drives RemoveMarkOnTargetUnlockSystem and
 * RemoveRubberModeOnTargetUnlockSystem.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;
using UnityEngine;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
  public class UnlockTargetSystem : BufferedExecuteSystem<GameEntity>
  {
    private readonly IGroup<GameEntity> _targetsToUnlock;
    private readonly IGroup<GameEntity> _unlockRequests;
    private readonly List<GameEntity> _targetsBuffer;
    private readonly RubberStickCursorMode _cursorFocusTargetMode;
    private readonly StickCursorModeStack _modeStack;

    public UnlockTargetSystem(GameContext game,
      StickCursorModeStack modeStack,
      [Inject(Id = "FocusTarget")] RubberStickCursorMode cursorFocusTargetMode)
    {
      _modeStack = modeStack;
      _cursorFocusTargetMode = cursorFocusTargetMode;
      _unlockRequests = game.GetGroup(GameMatcher.UnlockTargets);
      _targetsToUnlock = game.GetGroup(GameMatcher.AllOf(GameMatcher.LockTarget, GameMatcher.LockedOnTarget));
      _targetsBuffer = new List<GameEntity>(1);
    }

    public override void Execute()
    {
      foreach (GameEntity request in _unlockRequests.GetEntities(Buffer))
      {
        
        // Copied into a buffer because clearing the flag removes entities from this group during
        // the loop.
        foreach (GameEntity target in _targetsToUnlock.GetEntities(_targetsBuffer)) 
          target.isLockedOnTarget = false;
        
        // Called once per request, even when nothing was locked.
        _modeStack.Deactivate(_cursorFocusTargetMode);
        
        request.Destroy();
      }
    }
  }
}
