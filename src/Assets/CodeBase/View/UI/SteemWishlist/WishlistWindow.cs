/*
 * A window whose Close button asks the injected window service to close windows of this window's
 * Type. The click listener is attached in OnAwake and detached in OnDestroying.
 */
using CodeBase.View.UI.WindowService;
using UnityEngine.UI;
using Zenject;

namespace Assets.CodeBase.View.UI.SteemWishlist
{
    public class WishlistWindow : BaseWindow
    {
        public Button Close;
        private IWindowService _windowService;

        [Inject]
        void Construct(IWindowService windowService)
        {
            _windowService = windowService;
        }
        protected override void OnAwake()
        {
            base.OnAwake();

            Close.onClick.AddListener(OnCloseClicked);
        }
        protected override void OnDestroying()
        {
            base.OnDestroying();
            Close.onClick.RemoveListener(OnCloseClicked);
        }
        void OnCloseClicked()
        {
            // Closing goes through the service by Type instead of deactivating this object
            // directly.
            _windowService.Close(Type);
        }
    }
}
