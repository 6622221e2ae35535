using System.Collections.Generic;
using UnityEngine;

namespace Sound
{
    /// <summary>
    /// Clips to pick one from at random, passed as an animation event's object parameter.
    /// </summary>
    [CreateAssetMenu(fileName = "AudioClipSet", menuName = "Greedventory/Configs/AudioClipSet")]
    public class AudioClipSet : ScriptableObject
    {
        public List<AudioClip> Items = new List<AudioClip>();
    }
}
