/*
 * Gives access to the dungeon part of the saved progress. It records which doors are open and
 * hands out door ids in sequence, and it writes straight into the DungeonData it was built from.
 */
using System.Linq;
using Assets.CodeBase.Data;
using Data.Dungeon;
using StaticData.Enums;
using StaticData.Types.GameScenes;
using UnityEngine;

namespace Assets.CodeBase.Model
{
    public class DungeonWrapper
    {
        private readonly DungeonData _dungeonData;

        public DungeonWrapper(ProgressData gameData)
        {
            _dungeonData = gameData.DungeonData;
        }

        public void RegisterOpenedDoor(int doorId)
        {
            _dungeonData.OpenedDoors.Add(doorId);
        }

        public int NextDoorId()
        {
            // The pre-increment stores and returns the next id. For example, a LastDoorId of 4
            // returns 5 and leaves 5 stored.
            return ++_dungeonData.LastDoorId;
        }

        public bool IsDoorOpened(int doorId)
        {
            return _dungeonData.OpenedDoors.Contains(doorId);
        }
      }
}
