/*
 * Maps a collider instance id to an entity id; TryTake reports through a bool whether an id was
 * found.
 */
namespace Gameplay.GamePhysics
{
    public interface ICollisionRegistry
    {
        void Register(int instanceId, int entityId);
        void Unregister(int instanceId);
        int Take(int colliderId);
        bool TryTake(int colliderId, out int entityId);
    }
}
