using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Components.UI
{
    /// <summary>
    /// Keeps image colours in step with a slider while this component is enabled.
    /// </summary>
    [RequireComponent(typeof(LerpImageColorByClampedValue))]
    public class SliderColorLerpByValue : MonoBehaviour
    {
        public Slider SliderToObserve;
        public LerpImageColorByClampedValue ColorChanger;
        private void OnEnable()
        {
            SliderToObserve.onValueChanged.AddListener(ColorChanger.UpdateColors);
            // Applied at once, because the listener fires only on later changes.
            ColorChanger.UpdateColors(SliderToObserve.value);
        }

        private void OnDisable()
        {
            // Removed on disable so colours are not updated while disabled.
            SliderToObserve.onValueChanged.RemoveListener(ColorChanger.UpdateColors);
        }
    }
}
