/*
 * Per-save dungeon progress: a door counter, the ids of opened doors, and a list of per-dungeon
 * states looked up by name.
 */
using System;
using System.Collections.Generic;

namespace Assets.CodeBase.Data
{
    [Serializable]
    public class DungeonData
    {
        public int LastDoorId;
        public List<int> OpenedDoors;
        public List<DungeonState> Dungeons;

        public DungeonData()
        {
            OpenedDoors = new List<int>();
            Dungeons = new List<DungeonState>();
        }

        /// <summary>
        /// Linear search by exact name; on a miss it creates a state, stores it in Dungeons and
        /// returns it, so the same name always yields the same stored instance.
        /// </summary>
        public DungeonState GetDungeonState(string name)
        {
            foreach (DungeonState dungeon in Dungeons)
            {
                if (dungeon.Name == name)
                    return dungeon;
            }

            var dungeonState = new DungeonState(name);
            Dungeons.Add(dungeonState);
            return dungeonState;
        }
    }
}
