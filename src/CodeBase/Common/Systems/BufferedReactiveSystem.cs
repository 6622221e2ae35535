/*
 * Base for Entitas reactive systems that also own a list of a second entity type, created once in
 * the constructor with an optional starting capacity. Nothing here fills or clears Buffer;
 * subclasses do that in their Execute, which stays abstract.
 */
using System.Collections.Generic;
using Entitas;

namespace CodeBase.Common.Systems
{
    public abstract class BufferedReactiveSystem<TEntity,TBufferedEntity> : ReactiveSystem<TEntity>
        where TEntity : class, IEntity
        where TBufferedEntity : IEntity
    {
        protected List<TBufferedEntity> Buffer;

        protected BufferedReactiveSystem(int bufferCapacity, IContext<TEntity> context) : base(context)
        {
            Buffer = new List<TBufferedEntity>(bufferCapacity);
        }

        protected BufferedReactiveSystem(IContext<TEntity> context) : base(context)
        {
            Buffer = new List<TBufferedEntity>();
        }

        protected abstract override void Execute(List<TEntity> entities);
    }
}
