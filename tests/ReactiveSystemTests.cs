/*
 * Checks that the unlock system strips the lock-target mark from an entity whose lock flag went
 * false, and leaves it on an entity locked again before the system runs.
 */
using Gameplay.Combat.LockTarget;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class ReactiveSystemTests
    {
        [Fact]
        public void UnlockedTargetLosesItsMark()
        {
            var contexts = new Contexts();
            var system = new RemoveMarkOnTargetUnlockSystem(contexts.game);
            var mark = new GameObject("LockTargetMark");
            GameEntity target = contexts.game.CreateEntity();
            target.isLockedOnTarget = true;
            target.AddLockTargetMark(mark);

            target.isLockedOnTarget = false;
            system.Execute();
            // A frame runs before the asserts, as the mark's GameObject is expected to compare
            // equal to null only once it has gone by.
            EngineLoop.Frame();

            Assert.False(target.hasLockTargetMark);
            Assert.True(mark == null);
        }

        [Fact]
        public void TargetLockedAgainKeepsItsMark()
        {
            var contexts = new Contexts();
            var system = new RemoveMarkOnTargetUnlockSystem(contexts.game);
            GameEntity target = contexts.game.CreateEntity();
            target.isLockedOnTarget = true;
            target.AddLockTargetMark(new GameObject("LockTargetMark"));

            target.isLockedOnTarget = false;
            // Locked again before Execute, so the mark stays.
            target.isLockedOnTarget = true;
            system.Execute();

            Assert.True(target.hasLockTargetMark);
        }
    }
}
