/*
 * Holds the transition states for AmbientService and MusicService, plus a helper that fades one
 * exposed mixer parameter. Ambient states fade a volume parameter through MixerParameter.Transit.
 * Music states move between AudioMixer snapshots; they wait in real time, except when the time
 * scale is zero, where the switch is instant. The switch states fade out, swap the clip and fade
 * in. A theme change that arrives after the swap starts a fresh switch, while one that arrives
 * before it is picked up by the swap itself.
 */
using System;
using System.Collections;
using CodeBase.Sound;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Sound.MusicServiceStates
{
  /// <summary>
  /// Reads and writes one exposed AudioMixer parameter through SoundVolumeService. The constructor
  /// throws InvalidOperationException when the mixer lacks the parameter, so a wrong name fails
  /// when the object is created, not during a fade.
  /// </summary>
  public class MixerParameter
  {
    private readonly string _exposedParameter;
    private readonly SoundVolumeService _soundVolumeService;
      
    public MixerParameter(SoundVolumeService soundVolumeService, string exposedParameter)
    {
      ValidateExposedParameter(soundVolumeService.Mixer, exposedParameter);
      _exposedParameter = exposedParameter;
      _soundVolumeService = soundVolumeService;
    }

    public float Get()
    {
      _soundVolumeService.GetVolume(_exposedParameter, out float value);
      return value;
    }

    public IEnumerator Transit(float from, Func<float> to, float time)
    {
      // The target is evaluated again whenever the sound settings update, so a volume change made
      // mid-fade is followed. The handler is removed once the loop ends.
      var target = to();
      Action setTarget = () => target = to();
      _soundVolumeService.SoundSettings.Updated += setTarget;
      
      var time0 = Time.realtimeSinceStartup;
      var factor = 0f;

      // The loop always sets the exact target on its last pass, when factor reaches 1. With time
      // 0, factor is 1 at once and the target is set in one frame.
      while (factor < 1)
      {
        // Uses unscaled real time, so a paused game still fades. For example, fading 0 to 1 over 2
        // s gives a factor of 0.25 after 0.5 s, which sets the volume to 0.25.
        factor = time > 0 ? Mathf.InverseLerp(time0, time0 + time, Time.realtimeSinceStartup) : 1f;
        var volume = Mathf.Lerp(from, target, factor);
        Set(volume);
        yield return null;
      }
      
      _soundVolumeService.SoundSettings.Updated -= setTarget;
    }
    
    public void Set(float value)
    {
      _soundVolumeService.SetVolume(_exposedParameter, value);
    }

    private static void ValidateExposedParameter(AudioMixer mixer, string exposedParameter)
    {
      if (mixer.GetFloat(exposedParameter, out _) == false)
      {
        throw new InvalidOperationException($"Mixer '{mixer.name}' is not contains exposed parameter '{exposedParameter}'!");
      }
    }
  }
  
  public class MuteAmbientState : AmbientService.AmbientState
  {
    public override IEnumerator Enter(AmbientService service)
    {
      var parameter = service.MixerParameter;
      var value = parameter.Get();
      // Fades from the current level, not from the full volume, so muting partway through a
      // fade-in takes no jump.
      yield return parameter.Transit(value, () => 0f, service.MutedTransitionTime);
      service.Source.Pause();
    }
  }

  public class MuteImmediatelyAmbientState : AmbientService.AmbientState
  {
    public override IEnumerator Enter(AmbientService service)
    {
      // Silences and pauses in the same frame. The single yield lets the coroutine end on the next
      // frame.
      service.MixerParameter.Set(0);
      service.Source.Pause();
      yield return null;
    }
  }

  public class PlayAmbientState : AmbientService.AmbientState
  {
    public override IEnumerator Enter(AmbientService service)
    {
      service.Source.clip = service.CurrentAmbient;
      
      if (!service.Source.isPlaying)
        service.Source.Play();

      var parameter = service.MixerParameter;
      // Always fades up from 0 to AmbientVolume, whatever the parameter held before.
      yield return parameter.Transit(0, () => service.AmbientVolume, service.AbmientSwitchTime);
    }

    /// <summary>
    /// Any ambient change while playing, even during the fade-in, starts a full switch.
    /// </summary>
    public override void OnAmbientUpdated(AmbientService service) => 
      service.SwitchAmbient();
  }

  public class SwitchAmbientState : AmbientService.AmbientState
  {
    /// <summary>
    /// Before this is set, changes are ignored because the swap below reads CurrentAmbient and so
    /// takes the latest ambient anyway.
    /// </summary>
    private bool _switched;
    
    public override IEnumerator Enter(AmbientService service)
    {
      // Each half gets half the time. A switch time of 3 s gives 1.5 s of fade-out and 1.5 s of
      // fade-in.
      var phaseTime = service.AbmientSwitchTime / 2;
      var parameter = service.MixerParameter;

      var value = parameter.Get();
      yield return parameter.Transit(value, () => 0, phaseTime);

      service.Source.Stop();

      _switched = true;
      service.Source.clip = service.CurrentAmbient;
      service.Source.Play();

      // Read again after the fade-out, so the fade-in starts from where the parameter actually
      // ended, normally 0.
      value = parameter.Get();
      yield return parameter.Transit(value, () => service.AmbientVolume, phaseTime);
    }
    
    public override void OnAmbientUpdated(AmbientService service)
    {
      if (_switched)
        service.SwitchAmbient();
    }
  }

  public class CombatThemeMusicState : MusicService.MusicState
  {
    private readonly AudioClip _theme;

    public CombatThemeMusicState(AudioClip theme) =>
      _theme = theme;

    public override IEnumerator Enter(MusicService service)
    {
      service.CombatThemeSource.clip = _theme;
      service.CombatThemeSource.Play();
      // With the time scale at zero, the snapshot switches at once and nothing is waited for.
      if (Time.timeScale != 0)
      {
        service.CombatThemeSnapshot.TransitionTo(service.CombatTransitionTime);
        yield return new WaitForSecondsRealtime(service.CombatTransitionTime);
      }
      else
      {
        service.CombatThemeSnapshot.TransitionTo(0);
      }
      // The main theme is paused only after the crossfade, so it stays audible while it fades out.
      service.MainThemeSource.Pause();
    }
  }

  public class MainThemeMusicState : MusicService.MusicState
  {
    public override IEnumerator Enter(MusicService service)
    {
      service.MainThemeSource.clip = service.CurrentTheme;

      // Play is skipped when the source is already playing, so returning from combat does not call
      // Play again on a running main source.
      if (!service.MainThemeSource.isPlaying)
        service.MainThemeSource.Play();

      if (Time.timeScale != 0)
      {
        service.MainThemeSnapshot.TransitionTo(service.MainThemeTransitionTime);
        yield return new WaitForSecondsRealtime(service.MainThemeTransitionTime);
      }
      else
      {
        service.MainThemeSnapshot.TransitionTo(0);
      }
      // Combat music stops only once the main snapshot has finished taking over.
      service.CombatThemeSource.Stop();
    }

    /// <summary>
    /// In this state a change to the theme stack triggers a crossfade to the new CurrentTheme.
    /// </summary>
    public override void OnMainThemeUpdated(MusicService service) => 
      service.SwitchMainTheme();
  }

  public class MutedImmediatelyMusicState : MusicService.MusicState
  {
    public override IEnumerator Enter(MusicService service)
    {
      service.MutedSnapshot.TransitionTo(0);
      service.MainThemeSource.Pause();
      service.CombatThemeSource.Stop();
      
      yield return null;
    }
  }

  public class MutedMusicState : MusicService.MusicState
  {
    public override IEnumerator Enter(MusicService service)
    {
      // Waits in real time even at a time scale of zero, unlike the other music states.
      service.MutedSnapshot.TransitionTo(service.MutedTransitionTime);
      yield return new WaitForSecondsRealtime(service.MutedTransitionTime);
      service.MainThemeSource.Pause();
      service.CombatThemeSource.Stop();
    }
  }

  public class SwitchMainThemeMusicState : MusicService.MusicState
  {
    private bool _switched;

    public override IEnumerator Enter(MusicService service)
    {
      // With MainThemesSwitchTime 2, the fade to muted takes 1 s and the fade back to the main
      // snapshot takes 1 s.
      var phaseTime = service.MainThemesSwitchTime / 2;

      if (Time.timeScale != 0)
      {
        service.MutedSnapshot.TransitionTo(phaseTime);
        yield return new WaitForSecondsRealtime(phaseTime);
      }
      else
      {
        service.MutedSnapshot.TransitionTo(0);
      }
      // Both sources stop while the mixer is muted, then the main source restarts with whatever
      // CurrentTheme is at that moment.
      service.MainThemeSource.Stop();
      service.CombatThemeSource.Stop();

      _switched = true;
      service.MainThemeSource.clip = service.CurrentTheme;
      service.MainThemeSource.Play();

      if (Time.timeScale != 0)
      {
        service.MainThemeSnapshot.TransitionTo(phaseTime);
        yield return new WaitForSecondsRealtime(phaseTime);
      }
      else
      {
        service.MainThemeSnapshot.TransitionTo(0);
      }
    }
    
    public override void OnMainThemeUpdated(MusicService service)
    {
      // SwitchMainTheme creates a new switch state, so the full fade-out and fade-in run again for
      // the newer theme.
      if (_switched)
        service.SwitchMainTheme();
    }
  }
}
