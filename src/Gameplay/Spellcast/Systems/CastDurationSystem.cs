/*
 * Counts down CastLeft on every entity in a group picked by the caller's matcher, for any context
 * whose entities expose CastLeft. Each Execute subtracts the frame's delta time and removes the
 * component once it reaches zero or below.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;
using Assets.CodeBase.Infrastructure.TimeService;

namespace Gameplay.Spellcast.Systems
{
    public class CastDurationSystem<TEntity> : BufferedExecuteSystem<TEntity>
    where TEntity : class, ICastLeftEntity<IEntity>
    {
        private readonly ITime _time;
        private readonly IGroup<TEntity> _withDelay;

        public CastDurationSystem(IContext<TEntity> context, IMatcher<TEntity> matcher, ITime time) : base(8)
        {
            _time = time;
            _withDelay = context.GetGroup(matcher);
        }

        public override void Execute()
        {
            foreach (TEntity entity in _withDelay.GetEntities(Buffer))
            {
                // E.g. CastLeft 0.02 with DeltaTime 0.016 becomes 0.004, then -0.012 on the next
                // frame, which removes it.
                entity.ReplaceCastLeft(entity.CastLeft - _time.DeltaTime);
                if (entity.CastLeft <= 0)
                    entity.RemoveCastLeft();
            }
        }
    }
}
