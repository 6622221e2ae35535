/*
 * Drives a LerpImageSizeByClampedValue from a slider: while enabled, each slider value change is
 * forwarded to UpdateSize, and the listener is removed again on disable.
 */
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Components.UI
{
    [RequireComponent(typeof(LerpImageSizeByClampedValue))]
    public class ImageSizeBySliderValue : MonoBehaviour
    {
        public Slider SliderToObserve;
        public LerpImageSizeByClampedValue ImageSizeChanger;

        private void OnEnable()
        {
            SliderToObserve.onValueChanged.AddListener(ImageSizeChanger.UpdateSize);
            // Applies the current value at once, so the image matches a slider that moved while
            // this component was disabled.
            ImageSizeChanger.UpdateSize(SliderToObserve.value);
        }

        private void OnDisable()
        {
            SliderToObserve.onValueChanged.RemoveListener(ImageSizeChanger.UpdateSize);
        }
    }
}
