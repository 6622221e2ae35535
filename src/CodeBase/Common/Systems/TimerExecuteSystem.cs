/*
 * The same countdown throttle without a buffer: each frame subtracts ITime.DeltaTime and calls the
 * protected Execute once the countdown reaches zero or below.
 */
using Entitas;
using Assets.CodeBase.Infrastructure.TimeService;

namespace CodeBase.Common.Systems
{
    public abstract class TimerExecuteSystem : IExecuteSystem
    {
        private float _timeToNextExecute;
        private readonly float _executeIntervalInSeconds;
        private readonly ITime _time;

        protected TimerExecuteSystem(float executeIntervalInSeconds, ITime time)
        {
            _executeIntervalInSeconds = executeIntervalInSeconds;
            _time = time;
        }

        void IExecuteSystem.Execute()
        {
            _timeToNextExecute -= _time.DeltaTime;

            if (_timeToNextExecute > 0)
            {
                return;
            }

            // For example, with interval 0.5 and 0.2 s frames, the countdown after a run goes 0.3,
            // 0.1, -0.1, so every third frame runs.
            _timeToNextExecute = _executeIntervalInSeconds;
            Execute();
        }

        protected abstract void Execute();
    }
}
