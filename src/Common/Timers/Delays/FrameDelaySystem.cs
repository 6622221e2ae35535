/*
 * Removing FrameDelay is what lets DelayedActionSystem run an entity's action, since that system
 * waits for both FrameDelay and Delay to be absent.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Common.Timers.Delays
{
    /// <summary>
    /// Counts FrameDelay down by one each frame and removes it once it reaches zero.
    /// </summary>
    public class FrameDelaySystem<TEntity> : BufferedExecuteSystem<TEntity>
        where TEntity : class, IFrameDelayEntity<IEntity>
    {
        private readonly IGroup<TEntity> _delayed;

        public FrameDelaySystem(IContext<TEntity> context, IMatcher<TEntity> frameDelayMatcher) : base(64) =>
            _delayed = context.GetGroup(frameDelayMatcher);

        public override void Execute()
        {
            // The buffered copy lets the loop remove components that change group membership.
            foreach (TEntity delayed in _delayed.GetEntities(Buffer))
            {
                delayed.ReplaceFrameDelay(delayed.FrameDelay - 1);

                // A start of 1 becomes 0 and is removed on the first run; a start of 0 or below is
                // removed then too.
                if (delayed.FrameDelay <= 0)
                    delayed.RemoveFrameDelay();
            }
        }
    }
}
