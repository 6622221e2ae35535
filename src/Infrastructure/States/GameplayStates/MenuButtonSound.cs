/*
 * Plays the UI click sound each time the Button on the same object is clicked, using the sound
 * service Zenject injects.
 */
using Assets.CodeBase.Sound;
using Sound;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace Infrastructure.States.GameplayStates
{
  [RequireComponent(typeof(Button))]
  public class MenuButtonSound : MonoBehaviour
  {
    private SoundUI _sound;

    [Inject]
    private void Construct(ISoundService sounds)
    {
      _sound = sounds.SoundUI;
    }

    /// <summary>
    /// The listener is added in Awake and relies on Construct having set the sound before the first
    /// click.
    /// </summary>
    private void Awake() =>
      GetComponent<Button>().onClick.AddListener(PlayClickSound);

    private void PlayClickSound() => 
      _sound.Play(GeneralSoundClip.ClickedButton);
  }
}
