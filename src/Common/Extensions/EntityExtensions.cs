using System.Linq;
using Entitas;

namespace Gameplay.Components
{
    /// <summary>
    /// Entity calls that may be made on a null or already destroyed entity.
    /// </summary>
    public static class EntityExtensions
    {
        public static bool IsSafeEnabled(this IEntity entity) =>
            entity != null && entity.isEnabled;

        /// <summary>
        /// Destroys the entity unless it is null or already destroyed.
        /// </summary>
        public static void SafeDestroy(this IEntity entity)
        {
            if (entity.IsSafeEnabled())
                entity.Destroy();
        }

        /// <summary>
        /// Releases the entity only if this owner still retains it.
        /// </summary>
        public static void SafeRelease(this IEntity entity, object owner)
        {
            if (entity != null && (!(entity.aerc is SafeAERC aerc) || aerc.owners.Contains(owner)))
                entity.Release(owner);
        }

        /// <summary>
        /// Releases a destroyed entity from every owner still retaining it. A live one is left to its
        /// context and groups, which release it when it is destroyed (Entitas throws on releasing a
        /// live entity from all).
        /// </summary>
        public static void ForceRelease(this IEntity entity)
        {
            if (!entity.isEnabled && entity.aerc is SafeAERC aerc)
                foreach (object owner in aerc.owners.ToArray())
                    entity.Release(owner);
        }
    }
}
