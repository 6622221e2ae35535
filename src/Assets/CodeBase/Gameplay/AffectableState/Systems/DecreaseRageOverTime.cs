/*
 * Drains rage by one point per period for each entity that has Rage, MaxRage and Period, using an
 * accumulated timer component. When rage first reaches its maximum, the timer is pushed back by
 * two seconds, so rage stays at max longer before the first drop. Example with Period 0.5: the
 * timer at 0.1 becomes -1.9 on hitting max, so rage starts falling about 2.4 seconds later instead
 * of 0.4.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Assets.CodeBase.Gameplay.AffectableState.Systems
{
    public class DecreaseRageOverTime : IExecuteSystem
    {
        private const float RageDeacreaseDelay = 2;

        private readonly ITime _time;
        private readonly IGroup<GameEntity> _rages;

        public DecreaseRageOverTime(GameContext game, ITime time)
        {
            _time = time;
            _rages = game.GetGroup(GameMatcher.AllOf(GameMatcher.Rage, GameMatcher.MaxRage,
                GameMatcher.Period));
        }

        public void Execute()
        {
            foreach (GameEntity raged in _rages)
            {
                // Entities without the timer yet start from zero, and the Replace call below adds
                // the component before DelayAtMaxLevel reads it.
                float timeSinceLastTick = raged.hasTimeSinceLastTick ? raged.TimeSinceLastTick : 0;
                raged.ReplaceTimeSinceLastTick(timeSinceLastTick + _time.DeltaTime);

                DelayAtMaxLevel(raged);
                if (raged.TimeSinceLastTick >= raged.Period)
                {
                    // Rage never goes below zero, and the timer resets after each drop.
                    raged.ReplaceRage(System.Math.Max(raged.Rage - 1, 0));
                    raged.ReplaceTimeSinceLastTick(0);
                    // Clearing the flag lets the delay apply again the next time rage reaches max.
                    raged.isMaxReached = false;
                }
            }
        }

        private static void DelayAtMaxLevel(GameEntity raged)
        {
            // The flag ensures the delay is taken only once per stay at max, not every frame.
            if (raged.Rage >= raged.MaxRage && raged.isMaxReached == false)
            {
                raged.timeSinceLastTick.Value -= RageDeacreaseDelay;
                raged.isMaxReached = true;
            }
        }
    }
}
