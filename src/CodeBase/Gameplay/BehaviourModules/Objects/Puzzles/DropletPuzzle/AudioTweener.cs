/*
 * Fades an AudioSource in and out instead of starting or stopping it abruptly. Awake records the
 * volume set on the source as the fade-in target. Each fade kills the previous tween first, so
 * only one fade drives the volume at a time.
 */
using DG.Tweening;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle {
  [RequireComponent(typeof(AudioSource))]
  public class AudioTweener : MonoBehaviour {
    private const float TurnOnTime = 0.5f;
    private AudioSource _audioSource;
    private float _initialVolume;
    private Tween _anim;

    private void Awake() {
      _audioSource = GetComponent<AudioSource>();
      _initialVolume = _audioSource.volume;
    }

    public void TurnOn() {
      // Killing an unfinished fade-out also drops its OnComplete, so calling TurnOn right after
      // TurnOf leaves the source playing. Starting from 0 makes the 0.5 s fade always climb from
      // silence to the recorded volume.
      CancelTween();
      _audioSource.volume = 0;
      
      _audioSource.Play();
      
      _anim = DOTween.To(
        () => _audioSource.volume, 
        x => _audioSource.volume = x, 
        _initialVolume, TurnOnTime
      ).SetTarget(_audioSource);
    }

    public void TurnOf() {
      CancelTween();
      _anim = DOTween.To(
        () => _audioSource.volume, 
        x => _audioSource.volume = x,
        0, TurnOnTime
      ).OnComplete(
        () => _audioSource.Stop()
      ).SetTarget(_audioSource);
    }

    private void CancelTween() {
      _anim?.Kill();

      _anim = null;
    }
    
    private void OnDestroy() { 
      CancelTween();
    }
  }
}
