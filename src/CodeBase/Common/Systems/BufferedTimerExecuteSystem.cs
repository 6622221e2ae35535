/*
 * Entitas execute system that runs its protected Execute at most once per interval and gives
 * subclasses a preallocated entity list. Each frame subtracts ITime.DeltaTime from a countdown
 * that starts at 0, so the first frame runs.
 */
using System.Collections.Generic;
using Entitas;
using Assets.CodeBase.Infrastructure.TimeService;

namespace CodeBase.Common.Systems
{
    public abstract class BufferedTimerExecuteSystem<TEntity> : IExecuteSystem
        where TEntity : IEntity
    {
        private float _timeToNextExecute;
        private readonly float _executeIntervalInSeconds;
        private readonly ITime _time;
        protected List<TEntity> Buffer;

        protected BufferedTimerExecuteSystem(float executeIntervalInSeconds, ITime time, int bufferCapacity)
        {
            Buffer = new List<TEntity>(bufferCapacity);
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

            // Resets to the full interval and discards any overshoot, so a frame spanning several
            // intervals still runs only once.
            _timeToNextExecute = _executeIntervalInSeconds;
            Execute();
        }

        protected abstract void Execute();
    }
}
