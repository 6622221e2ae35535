/*
 * Keeps this object's Image sprite in step with the assigned Toggle, showing OnSprite when it is
 * on and OffSprite when it is off.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.Infrastructure.Views
{
    public class ToggleSwitch : MonoBehaviour
    {
        public Toggle Toggle;
        public Sprite OnSprite;
        public Sprite OffSprite;
        
        private Image _image;
        
        private void Start()
        {
            _image = GetComponent<Image>();
            // OffSprite is set before any change event, so a toggle that starts on still shows
            // OffSprite until its value first changes.
            _image.sprite = OffSprite;
            Toggle.onValueChanged.AddListener(OnToggleValueChanged);
        }

        private void OnToggleValueChanged(bool isOn)
        {
            if (isOn)
            {
                _image.sprite = OnSprite;
            }
            else
            {
                _image.sprite = OffSprite;
            }
        }
    }
}
