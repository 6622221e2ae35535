/*
 * Shows the stat on a UI Slider instead of an image fill, with an optional underlay slider that
 * catches up later. It overrides OnStart, the labels and Reset, so the base image-fill tweens are
 * never subscribed.
 */
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class SliderStatBar : StatBar
    {
        public Slider Slider;
        public TMPro.TextMeshProUGUI Amount;
        public Slider SliderUnderlay;

        /// <summary>
        /// base.OnStart is not called, so only the slider tweens below are subscribed.
        /// </summary>
        protected override void OnStart()
        {
            if (ForceSimpleView)
                SetSimpleView(true);

            Reset();

            _value.Subscribe(current =>
            {
                // Each new value tweens the slider from its current position over 0.2 s with an
                // ease-out curve.
                LeanTween.value(gameObject, (newVal) =>
                {
                    Slider.value = newVal;
                }, Slider.value, current, 0.2f).setEase(LeanTweenType.easeOutCirc);
            });

            if (SliderUnderlay != null)
                _value.Throttle(System.TimeSpan.FromMilliseconds(ReduceDelayMs)).Subscribe(delayedValue =>
                {
                    LeanTween.value(gameObject, (newVal) =>
                    {
                        SliderUnderlay.value = newVal;
                    }, SliderUnderlay.value, delayedValue, 0.2f).setEase(LeanTweenType.easeInQuad);
                });
        }
        public override void SetColor(Color color)
        {
            // Colour still goes to the inherited ImFull image, not to the slider.
            ImFull.color = color;
        }

        public override void SetSimpleView(bool withLabels = true)
        {
            if (SliderUnderlay != null)
                SliderUnderlay.gameObject.SetActive(false);

            base.SetSimpleView(withLabels);
        }
        protected override void SetLabel(float current, float max)
        {
            if (NoChanges(current, max))
                return;

            if (current <= 0)
                current = 0;

            // A missing Amount label is tolerated, and the old values are still recorded.
            if (Amount != null)
                Amount.text = $"{current:0}/{max:0}";

            _oldCurrent = current;
            _oldMax = max;
        }

        protected override void SetLabel(float current)
        {
            if (NoChanges(current))
                return;

            if (current <= 0)
                current = 0;

            if (Amount != null)
                Amount.text = $"{current:0}";

            _oldCurrent = current;
        }

        protected virtual void Reset()
        {
            Slider.value = Reversed ? 0 : 1;

            if (SliderUnderlay != null)
                SliderUnderlay.value = Reversed ? 0 : 1;

            if (ImUnderlay != null)
                ImUnderlay.fillAmount = Reversed ? 0 : 1;
        }
    }
}
