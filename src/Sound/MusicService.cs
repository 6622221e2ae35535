/*
 * Plays main, combat and muted music by moving between AudioMixer snapshots, with the behaviour
 * held in MusicState objects. SetState stops the running transition, remembers the state it
 * replaces and runs the new state's Enter as a coroutine. Unmute re-enters that remembered state.
 * Custom themes stack on top of the main theme. Pushing or popping one only raises a flag, and
 * LateUpdate checks it once per frame. So several changes in one frame lead to at most one
 * OnMainThemeUpdated call, and only when the playing clip differs from CurrentTheme.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Sound;
using ModestTree;
using Sound.MusicServiceStates;
using UnityEngine;
using UnityEngine.Audio;
using Zenject;

namespace Sound
{
  public class MusicService : MonoBehaviour, IInitializable
  {
    /// <summary>
    /// Enter runs as the state's transition coroutine and finishes at once by default. States that
    /// do not override OnMainThemeUpdated ignore theme changes.
    /// </summary>
    public abstract class MusicState
    {
      public virtual IEnumerator Enter(MusicService service)
      {
        yield break;
      }

      public virtual void OnMainThemeUpdated(MusicService service) { }
    }
    
    [Header("Main Theme")]
    public AudioSource MainThemeSource;
    public AudioMixerSnapshot MainThemeSnapshot;
    public float MainThemeTransitionTime = 2f;

    [Space]
    [Header("Combat Theme")]
    public AudioSource CombatThemeSource;
    public AudioMixerSnapshot CombatThemeSnapshot;
    public float CombatTransitionTime = 2f;

    [Space]
    [Header("Muted")]
    public AudioMixerSnapshot MutedSnapshot;
    public float MutedTransitionTime = 1f;

    [Space]
    [Header("Other")]
    public float MainThemesSwitchTime = 2f;
    
    public AudioSource CombatFinishSource;

    /// <summary>
    /// Remove drops the first matching entry, so a clip pushed twice needs two pops before the
    /// theme below it returns.
    /// </summary>
    private readonly List<AudioClip> _customThemesStack = new List<AudioClip>();
    
    private ISoundService _soundService;
    private AudioClip _mainTheme;
    private AudioClip[] _combatThemes;
    /// <summary>
    /// Grows on every call made without a custom clip, and the modulo rotates through the themes.
    /// With 3 themes, successive calls pick 0, 1, 2, 0. Setup must first supply a non-empty array.
    /// </summary>
    private int _combatThemeIndex;
    private Coroutine _coroutine;
    private MusicState _state;
    private MusicState _previousState;
    private bool _checkCustomTheme;


    public AudioClip CurrentTheme => _customThemesStack.Count > 0 ? _customThemesStack.Last() : _mainTheme;

    [Inject]
    private void Construct(ISoundService soundService) =>
      _soundService = soundService;

    public void Initialize()
    {
      _soundService.AddAudioSource(MainThemeSource);
      _soundService.AddAudioSource(CombatThemeSource);
      _soundService.AddAudioSource(CombatFinishSource);
    }

    private void LateUpdate()
    {
      if (!_checkCustomTheme)
        return;

      _checkCustomTheme = false;
      
      // Compared against the clip actually loaded, so a push followed by a pop of the same clip in
      // one frame causes no switch.
      if (MainThemeSource.clip != CurrentTheme)
        _state?.OnMainThemeUpdated(this);
    }

    public void Setup(AudioClip mainTheme, AudioClip[] combatThemes)
    {
      _mainTheme = mainTheme;
      _combatThemes = combatThemes;
    }

    public void Setup(AudioClip mainTheme) =>
      _mainTheme = mainTheme;

    public void PlayMainTheme()
    {
      // A main source already playing a different clip is crossfaded through a mute. Otherwise the
      // main theme is started or simply faded back in.
      if (MainThemeSource.isPlaying && MainThemeSource.clip != CurrentTheme)
        SetState(new SwitchMainThemeMusicState());
      else
        SetState(new MainThemeMusicState());
    }

    public void PutCustomTheme(AudioClip customTheme)
    {
      Assert.IsNotNull(customTheme);
      _customThemesStack.Add(customTheme);
      _checkCustomTheme = true;
    }

    public void PopCustomTheme(AudioClip customTheme)
    {
      Assert.IsNotNull(customTheme);
      _customThemesStack.Remove(customTheme);
      _checkCustomTheme = true;
    }

    public void PlayCombatTheme(AudioClip customClip = null)
    {
      var theme = customClip == null ? _combatThemes[_combatThemeIndex++ % _combatThemes.Length] : customClip;
      SetState(new CombatThemeMusicState(theme));
    }

    public void PlayCombatFinished() => 
      CombatFinishSource.Play();

    public void Mute() => 
      SetState(new MutedMusicState());

    public void MuteImmediately() =>
      SetState(new MutedImmediatelyMusicState());
    
    public void Unmute()
    {
      // Re-enters the same state object, so its Enter runs again. Afterwards the muted state
      // becomes the previous one.
      if (_previousState != null) SetState(_previousState);
    }

    public void SwitchMainTheme() => 
      SetState(new SwitchMainThemeMusicState());

    /// <summary>
    /// Does not raise the check flag, so clearing the stack by itself never switches the playing
    /// clip.
    /// </summary>
    public void ClearThemeStack() => 
      _customThemesStack.Clear();

    private void SetState(MusicState newState)
    {
      // Stopping the wrapper first keeps two states from driving snapshots and sources at the same
      // time.
      if (_coroutine != null) StopCoroutine(_coroutine);
      _previousState = _state;
      _state = newState;
      _coroutine = StartCoroutine(WrapCoroutine(_state.Enter(this)));
    }

    /// <summary>
    /// Clears the handle when Enter completes, so SetState does not try to stop a coroutine that
    /// has already finished.
    /// </summary>
    private IEnumerator WrapCoroutine(IEnumerator coroutine)
    {
      yield return coroutine;
      _coroutine = null;
    }

    private void OnCustomThemeUpdated() =>
      _state?.OnMainThemeUpdated(this);
  }
}
