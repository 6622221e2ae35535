/*
 * Registers with SoundVolumeService at injection as the adjuster for one mixer parameter, and
 * exposes Volume through VolumeMultiplier. It asks the service to refresh that parameter whenever
 * Volume changes. On destroy, Volume is restored, refreshed and only then unregistered.
 */
using System;
using CodeBase.Sound;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace CodeBase.View.Components.Sounds
{
  public class SoundMixerVolumeAdjuster : MonoBehaviour, ISoundVolumeAdjuster
  {
    public AudioMixer AudioMixer;
    public string MixerExposedParam;
    public float Volume = 1f;
    
    private SoundVolumeService _service;
    private float _lastVolume;
    private float _originalVolume;

    [Inject]
    public void Construct(SoundVolumeService service)
    {
      _service = service;
      _service.RegisterAdjuster(MixerExposedParam, this);

      _lastVolume = Volume;
      _originalVolume = Volume;
    }

    /// <summary>
    /// The parameter name is ignored; the multiplier is always the current Volume.
    /// </summary>
    public float VolumeMultiplier(string exposedParameter) => Volume;

    private void OnDestroy()
    {
      Volume = _originalVolume;
      _service.RefreshParam(MixerExposedParam);
      _service.UnregisterAdjuster(MixerExposedParam, this);
    }

    private void Update()
    {
      // float.Epsilon is the smallest positive float, so practically any change triggers a
      // refresh. For example, Volume going from 1 to 0.5 refreshes and sets _lastVolume to 0.5.
      if(Math.Abs(_lastVolume - Volume) <= float.Epsilon)
        return;
      
      _service.RefreshParam(MixerExposedParam);
      _lastVolume = Volume;
    }
  }
}
