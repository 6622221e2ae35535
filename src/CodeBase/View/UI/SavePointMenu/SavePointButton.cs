/*
 * Plays the menu-open sound and then opens the save point menu window when the Button on the same
 * GameObject is clicked. The sound and window services come from Zenject injection, which has to
 * finish before a click arrives.
 */
using Assets.CodeBase.Sound;
using CodeBase.View.UI.WindowService;
using Sound;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.SavePointMenu
{
    public class SavePointButton : MonoBehaviour
    {
        private IWindowService _windowService;
        private ISoundService _sounds;

        [Inject]
        private void Construct(IWindowService windowService, ISoundService sounds)
        {
            _windowService = windowService;
            _sounds = sounds;
        }

        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OpenSavePointMenuWindow);
        }

        private void OpenSavePointMenuWindow()
        {
            _sounds.SoundUI.Play(GeneralSoundClip.OpenWoundMenu);
            _windowService.Open(WindowTypeId.SavePointMenu);
        }
    }
}
