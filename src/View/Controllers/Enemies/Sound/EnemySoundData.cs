using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Controllers.Enemies.Sound;

namespace StaticData.Data
{
    /// <summary>
    /// The clips of one enemy kind by sound key; EnemySound plays a random one of the key's clips.
    /// </summary>
    [CreateAssetMenu(fileName = "EnemySoundData", menuName = "Greedventory/Configs/EnemySoundData")]
    public class EnemySoundData : SerializedScriptableObject
    {
        public Dictionary<EnemySoundClip, List<AudioClip>> Clips = new Dictionary<EnemySoundClip, List<AudioClip>>();
    }
}
