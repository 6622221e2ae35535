/*
 * Turns a press of the lock-target button into one request entity. When nothing is locked, the
 * entity is a LockTargets request carrying the current mouse position. When at least one target is
 * locked, it is an UnlockTargets request instead.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.Entitas;
using CodeBase.Infrastructure.Systems;
using Entitas;
using Infrastructure.InputService;

namespace Gameplay.Combat.LockTarget
{
    public class NotifyLockTargetButtonPressedSystem : BufferedExecuteSystem<GameEntity>
    {
        private readonly InputService _input;
        private readonly IGroup<GameEntity> _lockedTargets;

        public NotifyLockTargetButtonPressedSystem(GameContext game, InputService input)
        {
            _lockedTargets = game.GetGroup(GameMatcher.AllOf(GameMatcher.LockTarget, GameMatcher.LockedOnTarget));
            _input = input;
        }

        public override void Execute()
        {
            if (!_input.GetLockTargetButtonDown)
                return;

            // Both conditions read the same count: a count of 0 yields LockTargets plus
            // MousePosition, and any positive count yields UnlockTargets.
            CreateEntity
                .Empty()
                .With(
                    x => x.isLockTargets = true,
                    when: _lockedTargets.count == 0)
                .With(
                    x => x.AddMousePosition(_input.MousePosition),
                    when: _lockedTargets.count == 0)
                .With(
                    x => x.isUnlockTargets = true,
                    when: _lockedTargets.count > 0);
        }
    }
}
