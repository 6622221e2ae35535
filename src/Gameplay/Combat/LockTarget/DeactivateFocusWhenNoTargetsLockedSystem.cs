/*
 * Deactivates the cursor mode injected under the FocusTarget id whenever no entity carries both
 * LockTarget and LockedOnTarget.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;
using Zenject;

namespace Gameplay.Combat.LockTarget
{
    public class DeactivateFocusWhenNoTargetsLockedSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly IGroup<GameEntity> _targetsLocked;
        private readonly RubberStickCursorMode _cursorFocusTargetMode;
        private readonly StickCursorModeStack _modeStack;

        public DeactivateFocusWhenNoTargetsLockedSystem(GameContext game, 
            StickCursorModeStack modeStack, 
            [Inject(Id = "FocusTarget")]
            RubberStickCursorMode cursorFocusTargetMode)
        {
            _modeStack = modeStack;
            _cursorFocusTargetMode = cursorFocusTargetMode;
            _targetsLocked = game.GetGroup(GameMatcher.AllOf(GameMatcher.LockTarget, GameMatcher.LockedOnTarget));
        }

        public override void Execute()
        {
            // This check runs on every execution, not only when something changes. Deactivate is
            // therefore called each frame while nothing is locked, and the group count is the only
            // state it reads.
            if (_targetsLocked.count == 0)
                _modeStack.Deactivate(_cursorFocusTargetMode);
        }
    }
}
