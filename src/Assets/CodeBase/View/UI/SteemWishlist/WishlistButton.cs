/*
 * Opens the address held in Link through Application.OpenURL when Accept is clicked. The listener
 * is added in Awake and removed in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.UI.SteemWishlist
{
    public class WishlistButton : MonoBehaviour
    {
        public Button Accept;

        public string Link = "https://store.steampowered.com/app/1895820/Greedventory/";

        void Awake()
        {
            Accept.onClick.AddListener(OpenUrl);
        }

        void OnDestroy()
        {
            Accept.onClick.RemoveListener(OpenUrl);
        }

        private void OpenUrl()
        {
            Application.OpenURL(Link);
        }
    }
}
