/*
 * Maps collider instance ids to entity ids so physics hits can be resolved to entities.
 * Registering an id again overwrites its entity, and unregistering an unknown id does nothing.
 */
using System.Collections.Generic;

namespace Gameplay.GamePhysics
{
    public class CollisionRegistry : ICollisionRegistry
    {
        private readonly Dictionary<int, int> _entityIdByColliderId = new Dictionary<int, int>();

        public void Register(int instanceId, int entityId)
        {
            _entityIdByColliderId[instanceId] = entityId;
        }

        public void Unregister(int instanceId)
        {
            if (_entityIdByColliderId.ContainsKey(instanceId))
            {
                _entityIdByColliderId.Remove(instanceId);
            }
        }

        /// <summary>
        /// Returns int.MinValue when the collider is unknown; TryTake reports the miss as false
        /// instead.
        /// </summary>
        public int Take(int colliderId)
        {
            if (!_entityIdByColliderId.TryGetValue(colliderId, out var entityId))
            {
                return int.MinValue;
            }

            return entityId;
        }

        public bool TryTake(int colliderId, out int entityId)
        {
            return _entityIdByColliderId.TryGetValue(colliderId, out entityId);
        }
    }
}
