/*
 * Keeps doors keyed by their unique id string, so registering a second door with the same id
 * replaces the first. Get looks a door up by that id, and Clear empties the registry.
 */
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;

namespace Gameplay.Dungeon
{
    public class DoorRegistry
    {
        public GabbyDictionary<string, Door> Doors = new GabbyDictionary<string, Door>();

        public void Register(Door door) =>
            Doors[door.UniqueId.Id] = door;

        public Door Get(string id) =>
            Doors[id];

        public void Clear() =>
            Doors.Clear();
    }
}
