/*
 * Whenever the parent PlaySoundFromEvent reports a played sound, shows the localized Text as a
 * white message at this object and plays AudioSource. With PlayOnce, this happens only once until
 * the next player respawn, which clears the played flag.
 */
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using View.Components.Sounds;
using View.SceneText;
using Zenject;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace Gameplay.BehaviourModules.Objects.Switches
{
  public class SoundAndMessageOnSwitched : MonoBehaviour
  {
    public string Text = "SceneMessag/Clicked";
    private SceneTextMaker _sceneTextMaker;
    public AudioSource AudioSource;
    public PlaySoundFromEvent SoundFromEvent;
    public bool PlayOnce;
    private bool _played;
    private LocationContainer _locationContainer;

    [Inject]
    private void Construct(SceneTextMaker sceneTextMaker, LocationContainer locationContainer)
    {
      _sceneTextMaker = sceneTextMaker;
      _locationContainer = locationContainer;
      // The respawn subscription is made in the injection method rather than in Awake; OnDestroy
      // removes it.
      _locationContainer.OnPlayerRespawned += OnPlayerRespawn;
    }
    
    /// <summary>
    /// Unity calls Reset in the editor when the component is added or reset, so the reference is
    /// filled in before play.
    /// </summary>
    private void Reset()
    {
      if (SoundFromEvent == null)
        SoundFromEvent = GetComponentInParent<PlaySoundFromEvent>();
    }

    private void Awake()
    {
      // Applies the same fallback at runtime when the reference was not set in the editor.
      if (SoundFromEvent == null)
        SoundFromEvent = GetComponentInParent<PlaySoundFromEvent>();

      SoundFromEvent.PlayedSound += OnSwitched;
    }

    private void OnDestroy()
    {
      SoundFromEvent.PlayedSound -= OnSwitched;
      _locationContainer.OnPlayerRespawned -= OnPlayerRespawn;
    }

    private void OnSwitched()
    {
      if (PlayOnce && _played)
        return;

      // Set on every run, but only checked when PlayOnce is on.
      _played = true;
      // Text is a localization term resolved at the moment of display.
      _sceneTextMaker.ObjectMessage(Text.LocalizeOrWarnAndUseTerm(),
        Color.white,
        transform.position);
      AudioSource.Play();
    }

    private void OnPlayerRespawn() => 
      _played = false;
  }
}
