using System;
using System.Collections.Generic;
using Sirenix.OdinInspector;
using Sound;
using UnityEngine;
using UnityEngine.Audio;

namespace StaticData.Data
{
  /// <summary>
  /// The clip of each general UI sound. It is a SerializedScriptableObject so Odin can serialize
  /// the dictionary.
  /// </summary>
  [CreateAssetMenu(fileName = "GeneralSoundData", menuName = "Greedventory/Configs/GeneralSoundData")]
  public class GeneralSoundData : SerializedScriptableObject
  {
    public AudioMixerGroup DefaultMixerGroup;
    public Dictionary<GeneralSoundClip, ClipInfo> Clips = new Dictionary<GeneralSoundClip, ClipInfo>();
  }

  /// <summary>
  /// A clip and the mixer group it plays through; without a group the default one is used.
  /// </summary>
  [Serializable]
  public class ClipInfo
  {
    public AudioClip Clip;
    public AudioMixerGroup MixerGroup;
  }
}
