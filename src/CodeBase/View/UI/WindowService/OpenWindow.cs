/*
 * Opens the configured window type through the injected window service when the button is clicked.
 * The listener is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;
using Zenject;

namespace CodeBase.View.UI.WindowService
{
    public class OpenWindow : MonoBehaviour
    {
        public WindowTypeId WindowTypeId;
        public Button Button;
        private IWindowService _windowService;

        [Inject]
        private void Construct(IWindowService windowService)
        {
            _windowService = windowService;
        }

        public void Awake()
        {
            Button.onClick.AddListener(Open);
        }

        private void OnDestroy()
        {
            Button.onClick.RemoveListener(Open);
        }

        private void Open()
        {
            _windowService.Open(WindowTypeId);
        }
    }
}
