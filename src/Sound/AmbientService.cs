/*
 * Each public call builds an AmbientState, and SetState remembers the old state and starts the new
 * state's Enter as a coroutine. Custom clips pushed onto a stack override the base ambient. Pushes
 * and pops only raise a flag, and LateUpdate handles it once per frame, telling the current state
 * when the playing clip no longer matches CurrentAmbient.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using CodeBase.Sound;
using ModestTree;
using Sound.MusicServiceStates;
using UnityEngine;
using Zenject;

namespace Sound
{
  /// <summary>
  /// Plays the location ambient through one source, fading the mixer's ambient volume. Each state
  /// runs as one coroutine, and a new state stops the previous one midway.
  /// </summary>
  public class AmbientService : MonoBehaviour
  {
    public abstract class AmbientState
    {
      public virtual IEnumerator Enter(AmbientService service)
      {
        yield break;
      }

      public virtual void OnAmbientUpdated(AmbientService service) { }
    }

    private const string AmbientVolumeParameter = "ambientVolume";

    public AudioSource Source;
    public float AbmientSwitchTime = 2f;
    public float MutedTransitionTime = 1f;

    private readonly List<AudioClip> _customAmbientStack = new List<AudioClip>();

    private SoundVolumeService _soundVolumeService;
    private AudioClip _ambient;
    private Coroutine _coroutine;
    private AmbientState _state;
    private AmbientState _previousState;
    private bool _checkCustomAmbient;

    public MixerParameter MixerParameter { get; private set; }

    public float AmbientVolume => _soundVolumeService.SoundSettings.AmbientVolume;

    /// <summary>
    /// The most recently pushed custom ambient wins; with the stack empty, the ambient from Setup
    /// plays.
    /// </summary>
    public AudioClip CurrentAmbient => _customAmbientStack.Count > 0 ? _customAmbientStack.Last() : _ambient;

    [Inject]
    private void Construct(SoundVolumeService soundVolumeService)
    {
      _soundVolumeService = soundVolumeService;
      MixerParameter = new MixerParameter(soundVolumeService, AmbientVolumeParameter);
    }

    private void LateUpdate()
    {
      if (!_checkCustomAmbient)
        return;

      _checkCustomAmbient = false;

      // Several pushes or pops in one frame give one check. Nothing happens when the clip already
      // matches, as when the same clip is pushed and then popped.
      if (Source.clip != CurrentAmbient)
        _state?.OnAmbientUpdated(this);
    }

    public void Setup(AudioClip ambient) =>
      _ambient = ambient;

    public void PlayMainAmbient()
    {
      // If a different clip is already playing, a switch is needed; otherwise the current ambient
      // just plays.
      if (Source.isPlaying && Source.clip != CurrentAmbient)
        SetState(new SwitchAmbientState());
      else
        SetState(new PlayAmbientState());
    }

    public void PutCustomAmbient(AudioClip customAmbient)
    {
      Assert.IsNotNull(customAmbient);
      _customAmbientStack.Add(customAmbient);
      _checkCustomAmbient = true;
    }

    public void PopCustomAmbient(AudioClip customAmbient)
    {
      Assert.IsNotNull(customAmbient);
      // List.Remove drops only the first matching entry. Popping a clip that is not on the stack
      // changes nothing, but it still schedules a check.
      _customAmbientStack.Remove(customAmbient);
      _checkCustomAmbient = true;
    }

    public void Mute() =>
      SetState(new MuteAmbientState());

    public void MuteImmediately() =>
      SetState(new MuteImmediatelyAmbientState());

    public void Unmute()
    {
      // The previous state is whatever ran before the last SetState, so a second Unmute goes back
      // to the muted state. Re-entering a state reruns its Enter from the start.
      if (_previousState != null) SetState(_previousState);
    }

    public void SwitchAmbient() =>
      SetState(new SwitchAmbientState());

    public void ClearAmbientStack() =>
      _customAmbientStack.Clear();

    private void SetState(AmbientState newState)
    {
      if (_coroutine != null) StopCoroutine(_coroutine);
      _previousState = _state;
      _state = newState;
      _coroutine = StartCoroutine(WrapCoroutine(_state.Enter(this)));
    }

    private IEnumerator WrapCoroutine(IEnumerator coroutine)
    {
      yield return coroutine;
      // Reached only when Enter runs to its end. A stopped coroutine never gets here, and SetState
      // overwrites the handle anyway.
      _coroutine = null;
    }
  }
}
