/*
 * Shows a cooldown. SetCooldownState turns remaining over total time into a fill fraction for an
 * overlay image and a tail. It shows the remaining seconds as text above 0.1 and can tint the item
 * red meanwhile. Reset, also run in Awake, returns everything to empty and white. The overlay
 * image and tail are optional and can be replaced at runtime.
 */
using CodeBase.View.Components.UI;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class CDOverlayController : MonoBehaviour
    {

        public TextMeshProUGUI CooldownText;

        public LerpImageSizeByClampedValue Tail;
        
        public Image _overlayImage;

        public bool AlsoChangeItemColor;
        public Image ItemImage;

        private void Awake()
        {
            Reset();
        }

        public void SetImageToControl(Image image)
        {
            _overlayImage = image;
        }

        public void SetTailToControl(LerpImageSizeByClampedValue tail)
        {
            Tail = tail;
        }

        public void Reset()
        {
            if (_overlayImage != null)
            {
                _overlayImage.fillAmount = 0;
            }
            if (Tail != null)
            {
                Tail.ResetSize();
                Tail.gameObject.SetActive(false);
            }
            // CooldownText is used without a null check, so it must be assigned.
            CooldownText.gameObject.SetActive(false);

            if (AlsoChangeItemColor && ItemImage != null)
            {
                ItemImage.color = Color.white;
            }
        }

        public void SetCooldownState(float cooldown, float cooldownRest)
        {
            // Fraction of the cooldown still left; for example, 3 of 10 seconds gives 0.3. A
            // cooldown of 0 gives infinity or NaN.
            float progress = cooldownRest / cooldown;
            if (_overlayImage != null)
            {
                _overlayImage.fillAmount = progress;
            }
            if (Tail != null)
            {
                Tail.gameObject.SetActive(true);
                Tail.UpdateSize(progress);
            }
            

            // At 0.1 seconds or less, the text is hidden and the item is tinted white. Otherwise
            // the "0.0" format shows one decimal; for example, 2.34 shows as 2.3.
            if (cooldownRest > 0.1)
            {
                CooldownText.gameObject.SetActive(true);
                CooldownText.text = cooldownRest.ToString("0.0");

                if (AlsoChangeItemColor && ItemImage != null)
                {
                    ItemImage.color = Color.red;
                }
            }
            else
            {
                CooldownText.gameObject.SetActive(false);

                if (AlsoChangeItemColor && ItemImage != null)
                {
                    ItemImage.color = Color.white;
                }
            }
        }

    }
}
