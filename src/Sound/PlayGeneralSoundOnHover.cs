/*
 * Plays a general UI sound when the pointer enters. It is skipped when a Button is linked and not
 * interactable. The sound goes through the injected sound service, or through the static
 * Game.Sound when injection has not run.
 */
using Assets.CodeBase.Sound;
using static Assets.CodeBase.Common.Game;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Zenject;

namespace Sound
{
  public class PlayGeneralSoundOnHover : MonoBehaviour, IPointerEnterHandler
  {
    public GeneralSoundClip SoundClip;
    public Button Button;
    
    private ISoundService _soundService;

    [Inject]
    private void Construct(ISoundService soundService) =>
      _soundService = soundService;

    public void OnPointerEnter(PointerEventData eventData)
    {
      if (Button != null && !Button.interactable) return;

      if (_soundService == null)
        Assets.CodeBase.Common.Game.Sound.SoundUI.Play(SoundClip);
      else
        _soundService.SoundUI.Play(SoundClip);
    }
  }
}
