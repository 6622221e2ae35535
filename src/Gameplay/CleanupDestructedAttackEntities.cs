/*
 * Destroys every attack entity marked Destructed during cleanup, first releasing its retain handle
 * if it has one.
 */
using CodeBase.Infrastructure.Systems;
using Entitas;

namespace Gameplay
{
    public class CleanupDestructedAttackEntities : BufferedCleanupSystem<AttackEntity>
    {
        private readonly IGroup<AttackEntity> _destructed;

        public CleanupDestructedAttackEntities(AttackContext attackContext) : base(32)
        {
            _destructed = attackContext.GetGroup(AttackMatcher.AllOf(AttackMatcher.Destructed));
        }

        protected override void Cleanup()
        {
            // The group is copied into Buffer, so destroying entities inside the loop does not
            // change the collection being iterated.
            foreach (AttackEntity entity in _destructed.GetEntities(Buffer))
            {
                if (entity.hasRetainHandle) entity.Release(entity.RetainHandle);
                entity.Destroy();
            }
        }
    }
}
