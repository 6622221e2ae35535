/*
 * Execute counterpart of BufferedCleanupSystem. The interface call forwards to Execute, which is
 * public here, so subclasses can also be run directly; Buffer is never cleared here.
 */
using System.Collections.Generic;
using Entitas;

namespace CodeBase.Infrastructure.Systems
{
    public abstract class BufferedExecuteSystem<TEntity> : IExecuteSystem
        where TEntity : IEntity
    {
        protected List<TEntity> Buffer;

        protected BufferedExecuteSystem(int bufferCapacity)
        {
            Buffer = new List<TEntity>(bufferCapacity);
        }

        protected BufferedExecuteSystem()
        {
            Buffer = new List<TEntity>();
        }

        void IExecuteSystem.Execute() => Execute();
        public abstract void Execute();
    }
}
