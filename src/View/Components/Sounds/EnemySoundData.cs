using System.Collections.Generic;
using Sirenix.OdinInspector;
using UnityEngine;
using View.Controllers.Enemies.Sound;

namespace StaticData.Data
{
  /// <summary>
  /// The clips of each enemy sound; EnemySound plays one of them at random. It is a
  /// SerializedScriptableObject so Odin can serialize the dictionary.
  /// </summary>
  [CreateAssetMenu(fileName = "EnemySoundData", menuName = "Greedventory/Configs/EnemySoundData")]
  public class EnemySoundData : SerializedScriptableObject
  {
    public Dictionary<EnemySoundClip, List<AudioClip>> Clips = new Dictionary<EnemySoundClip, List<AudioClip>>();
  }
}
