/*
 * Base for Entitas cleanup systems with an entity list created once. The interface method forwards
 * to the protected Cleanup, which is not public; Buffer is never cleared here.
 */
using System.Collections.Generic;
using Entitas;

namespace CodeBase.Infrastructure.Systems
{
    public abstract class BufferedCleanupSystem<TEntity> : ICleanupSystem
        where TEntity : IEntity
    {
        protected List<TEntity> Buffer;

        protected BufferedCleanupSystem(int bufferCapacity)
        {
            Buffer = new List<TEntity>(bufferCapacity);
        }

        protected BufferedCleanupSystem()
        {
            Buffer = new List<TEntity>();
        }

        void ICleanupSystem.Cleanup() => Cleanup();
        protected abstract void Cleanup();
    }
}
