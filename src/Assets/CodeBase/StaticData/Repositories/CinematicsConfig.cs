using System.Collections.Generic;
using Assets.CodeBase.Data.World;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories
{
    /// <summary>
    /// Each cinematic and where play continues after it.
    /// </summary>
    [CreateAssetMenu(fileName = "CinematicsConfig", menuName = "Greedventory/Configs/CinematicsConfig")]
    public class CinematicsConfig : ScriptableObject
    {
        public List<CinematicEntryConfig> Cinematics = new();
    }
}
