/*
 * Throttles an Entitas execute system. Each frame, the explicit IExecuteSystem.Execute subtracts
 * DeltaTime from a countdown. When the countdown reaches zero or below, it resets the countdown to
 * the interval and calls the subclass's protected Execute.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using Entitas;

namespace Assets.CodeBase.Infrastructure.Systems
{
    public abstract class RarelyExecuteSystem : IExecuteSystem
    {
        /// <summary>
        /// Starts at 0, so the very first Execute call always runs the subclass.
        /// </summary>
        private float _timeToNextExecute;
        private readonly float _executeIntervalInSeconds;
        private readonly ITime _time;

        protected RarelyExecuteSystem(float executeIntervalInSeconds, ITime time)
        {
            _executeIntervalInSeconds = executeIntervalInSeconds;
            _time = time;
        }


        void IExecuteSystem.Execute()
        {
            // Any leftover below zero is discarded on reset. For example, with an interval of 0.5
            // and a delta of 0.2, the countdown goes 0 → -0.2 (run, reset to 0.5), 0.3, 0.1, -0.1
            // (run), so the subclass runs every third frame.
            _timeToNextExecute -= _time.DeltaTime;

            if (_timeToNextExecute > 0f) return;
            
            _timeToNextExecute = _executeIntervalInSeconds;
            Execute();
        }

        protected abstract void Execute();
    }
}
