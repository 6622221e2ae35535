/*
 * Turns a StartDefenceMode request into defending against the locked target. The target is flagged
 * as defending, and its defence pivot screen position becomes the pivot of the mode injected under
 * the DefendFromTarget id. That mode is then activated on the cursor mode stack.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;
using UnityEngine;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
    public class FocusDefendFromTargetSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _lockedTargets;
        private readonly IGroup<GameEntity> _defenceRequest;
        private readonly RubberStickCursorMode _focusLockTargetMode;
        private readonly StickCursorModeStack _cursorModeStack;

        public FocusDefendFromTargetSystem(GameContext game, 
            StickCursorModeStack cursorModeStack, 
            [Inject(Id = "DefendFromTarget")]
            RubberStickCursorMode focusLockTargetMode)
        {
            _cursorModeStack = cursorModeStack;
            _focusLockTargetMode = focusLockTargetMode;

            _defenceRequest = game.GetGroup(GameMatcher.AllOf(GameMatcher.StartDefenceMode));
            // Only locked targets with a computed DefencePivotScreenPosition qualify; in
            // LockTargetFeature the screen pivot systems run before this one.
            _lockedTargets = game.GetGroup(GameMatcher.AllOf(
                GameMatcher.LockedOnTarget, 
                GameMatcher.DefencePivotScreenPosition));
        }

        public override void Execute()
        {
            // With no qualifying locked target the inner loop never runs, and the request is left
            // for CleanupDefenceRequestsSystem to destroy.
            foreach (GameEntity request in _defenceRequest.GetEntities(Buffer))
            foreach (GameEntity lockedTarget in _lockedTargets)
            {
                lockedTarget.isDefendingFromTarget = true;
                _focusLockTargetMode.SetPivot(lockedTarget.DefencePivotScreenPosition);
                _cursorModeStack.Activate(_focusLockTargetMode);
                request.Destroy();
            }
        }
    }
}
