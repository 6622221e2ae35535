/*
 * Saved world position: which level the player is on, where on it, the last respawn point and town
 * portal data.
 */
using System;
using CodeBase.Data.World;


namespace Assets.CodeBase.Data.World
{
    [Serializable]
    public class PositionOnLevel
    {
        public string Level;
        public Vector3Data Position;

        public PositionOnLevel()
        {
        }

        public PositionOnLevel(string level, Vector3Data position)
        {
            Level = level;
            Position = position;
        }
        
        /// <summary>
        /// Sets only the level; Position stays null.
        /// </summary>
        public PositionOnLevel(string level)
        {
            Level = level;
        }
    }

    [Serializable]
    public class WorldData
    {
        public PositionOnLevel PositionOnLevel;
        public string LastRespawnPointId;
        public TownPortalData TownPortalData;

        /// <summary>
        /// A new world starts on the given level with no position, respawn point or portal data.
        /// </summary>
        public WorldData(string initialLevel)
        {
            PositionOnLevel = new PositionOnLevel(initialLevel);
        }
    }
}
