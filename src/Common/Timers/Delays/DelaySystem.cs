using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Common.Timers.Delays
{
    /// <summary>
    /// Counts Delay down by DeltaTime and removes it once it runs out, so systems waiting on
    /// !hasDelay go on.
    /// </summary>
    public class DelaySystem<TEntity> : BufferedExecuteSystem<TEntity>
        where TEntity : class, IDelayEntity<IEntity>
    {
        private readonly IGroup<TEntity> _delayed;
        private readonly ITime _time;

        public DelaySystem(IContext<TEntity> context, IMatcher<TEntity> delayMatcher, ITime time) : base(64)
        {
            _time = time;
            _delayed = context.GetGroup(delayMatcher);
        }

        public override void Execute()
        {
            foreach (TEntity delayed in _delayed.GetEntities(Buffer))
            {
                delayed.ReplaceDelay(delayed.Delay - _time.DeltaTime);

                if (delayed.Delay <= 0)
                    delayed.RemoveDelay();
            }
        }
    }
}
