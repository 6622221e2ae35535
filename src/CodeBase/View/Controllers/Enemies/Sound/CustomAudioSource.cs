/*
 * Serializable pairing of an EnemySoundClip with an AudioSource, set up in the inspector.
 */
using System;
using UnityEngine;
using View.Controllers.Enemies.Sound;

namespace CodeBase.View.Controllers.Enemies.Sound
{
  [Serializable]
  public class CustomAudioSource
  {
    public EnemySoundClip Clip;
    public AudioSource AudioSource;
  }
}
