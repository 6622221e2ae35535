/*
 * One instance serves one context and matcher; TimeDependantFeature adds it for game and boss
 * entities after the delay systems.
 */
using Assets.CodeBase.Infrastructure.TimeService;
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Common.Timers.DestroyTimer
{
    /// <summary>
    /// Counts DestroyTimer down by DeltaTime and destroys the entity once it runs out.
    /// </summary>
    public class DestroyTimerSystem<TEntity> : BufferedExecuteSystem<TEntity>
        where TEntity : class, IDestroyTimerEntity<IEntity>
    {
        private readonly IGroup<TEntity> _timed;
        private readonly ITime _time;

        public DestroyTimerSystem(IContext<TEntity> context, IMatcher<TEntity> destroyTimerMatcher, ITime time) : base(64)
        {
            _time = time;
            _timed = context.GetGroup(destroyTimerMatcher);
        }

        public override void Execute()
        {
            // Entities are copied into Buffer first, since Destroy takes them out of the group
            // during the loop.
            foreach (TEntity timed in _timed.GetEntities(Buffer))
            {
                timed.ReplaceDestroyTimer(timed.DestroyTimer - _time.DeltaTime);

                // With 0.05 left and a DeltaTime of 0.1, the timer becomes -0.05 and the entity is
                // destroyed this frame; a timer set to 0 goes on the first run.
                if (timed.DestroyTimer <= 0)
                    timed.Destroy();
            }
        }
    }
}
