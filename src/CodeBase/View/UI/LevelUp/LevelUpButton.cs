/*
 * Opens the level-up window when the Button on the same GameObject is clicked, using a window
 * service that Zenject injects before Start wires up the click.
 */
using CodeBase.View.UI.WindowService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.LevelUp
{
    public class LevelUpButton : MonoBehaviour
    {
        private IWindowService _windowService;

        [Inject]
        private void Construct(IWindowService windowService)
        {
            _windowService = windowService;
        }
        
        private void Start()
        {
            GetComponent<Button>().onClick.AddListener(OpenLevelUpWindow);
        }

        private void OpenLevelUpWindow()
        {
            _windowService.Open(WindowTypeId.LevelUp);
        }
    }
}
