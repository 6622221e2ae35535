/*
 * Every frame, plays the AudioSource while the parent enemy's conductor state is one of States,
 * and stops it otherwise.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.BehaviourModules;
using Mechanics;
using UnityEngine;

namespace CodeBase.View.Components.Sounds
{
  public class PlaySoundOnEnemyState : EnemyDependant
  {
    public AudioSource AudioSource;
    public EnemyState[] States = Array.Empty<EnemyState>();

    /// <summary>
    /// Built once in OnAwake, so edits to States made afterwards are not seen.
    /// </summary>
    private HashSet<EnemyState> _statesSet;

    protected override void OnAwake()
    {
      base.OnAwake();
      _statesSet = new HashSet<EnemyState>(States);
    }

    public override void Update()
    {
      base.Update();

      EnemyState state = Parent.Conductor.State;
      if (_statesSet.Contains(state))
        PlayAudioSource();
      else
        StopAudioSource();
    }

    /// <summary>
    /// The isPlaying guards keep the clip from restarting each frame while the state holds.
    /// </summary>
    private void PlayAudioSource()
    {
      if (!AudioSource.isPlaying)
        AudioSource.Play();
    }

    private void StopAudioSource()
    {
      if (AudioSource.isPlaying)
        AudioSource.Stop();
    }
  }
}
