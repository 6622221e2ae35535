/*
 * A button component that opens the respec window when clicked. The listener is added in Start and
 * removed in OnDestroy, using the Button on the same object.
 */
using CodeBase.View.UI.WindowService;
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.LevelUp
{
    public class RespecButton : MonoBehaviour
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

        private void OnDestroy()
        {
            GetComponent<Button>().onClick.RemoveListener(OpenLevelUpWindow);
        }

        private void OpenLevelUpWindow()
        {
            _windowService.Open(WindowTypeId.Respec);
        }
    }
}
