/*
 * Shows a stat as an image fill driven by a reactive value. SetValue updates the text label and
 * pushes a 0 to 1 percentage into _value. Subscribers then tween ImFull quickly and, once the
 * value settles, tween the optional underlay toward it. Labels are redrawn only when the numbers
 * move by at least 0.01.
 */
using Assets.CodeBase.View.Controllers;
using System;
using TMPro;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Assets.CodeBase.View.UI.UIControls
{
    public class StatBar : ControllerBase
    {
        /// <summary>
        /// Quiet period, in milliseconds, before the underlay follows a change.
        /// </summary>
        protected const float ReduceDelayMs = 500;

        public Image ImFull;
        public Image ImUnderlay;
        public TextMeshProUGUI AmountText;
        public bool ForceSimpleView;
        public bool Reversed;

        protected float _oldCurrent;
        protected float _oldMax;

        protected FloatReactiveProperty _value = new FloatReactiveProperty();

        protected override void OnAwake()
        {
            base.OnAwake();

            // Replaces the initializer's instance so that the starting value honours Reversed;
            // subscriptions are made later, in OnStart.
            _value = new FloatReactiveProperty(Reversed ? 0 : 1);
        }

        protected override void OnStart()
        {
            if (ForceSimpleView)
                SetSimpleView(true);

            Reset();

            // A UniRx ReactiveProperty emits its current value on subscribe, so the first tween
            // starts at once.
            _value.Subscribe(current =>
                {
                    LeanTween.value(gameObject, (newVal) =>
                    {
                        ImFull.fillAmount = newVal;
                    }, ImFull.fillAmount, current, 0.2f).setEase(LeanTweenType.easeOutCirc);
                });

            if (ImUnderlay != null)
                _value.Throttle(TimeSpan.FromMilliseconds(ReduceDelayMs)).Subscribe(delayedValue =>
                {
                    LeanTween.value(gameObject, (newVal) =>
                    {
                        ImUnderlay.fillAmount = newVal;
                    }, ImUnderlay.fillAmount, delayedValue, 0.2f).setEase(LeanTweenType.easeInQuad);
                });
        }
        protected override void OnDestroying()
        {
            _value?.Dispose();

            base.OnDestroying();
        }

        public void SetValue(float percentage, float current, float max)
        {
            // The label is set before the percentage, so the text and the bar change in the same
            // call.
            SetLabel(current, max);
            SetPercentage(percentage);
        }

        public void SetValue(float percentage, float current)
        {
            SetLabel(current);
            SetPercentage(percentage);
        }
        public virtual void SetColor(Color color)
        {
            ImFull.color = color;
        }

        public virtual void SetSimpleView(bool withLabels = true)
        {
            if (ImUnderlay != null)
                ImUnderlay.gameObject.SetActive(false);

            if (!withLabels)
                AmountText.gameObject.SetActive(false);
        }

        protected virtual void SetLabel(float current, float max)
        {
            if (NoChanges(current, max))
                return;

            // Negative values display as 0, and the "0" format rounds, e.g. -3 with max 100 shows
            // "0/100" and 57.6 shows "58".
            if (current <= 0)
                current = 0;

            AmountText.text = $"{current:0}/{max:0}";
            _oldCurrent = current;
            _oldMax = max;
        }

        protected virtual void SetLabel(float current)
        {
            if (NoChanges(current))
                return;

            if (current <= 0)
                current = 0;

            AmountText.text = $"{current:0}";
            _oldCurrent = current;
        }

        protected void SetPercentage(float percentage)
        {
            _value.Value = percentage;
        }
        protected bool NoChanges(float current, float max)
        {
            // Both numbers must lie within 0.01 of the last drawn ones to skip a redraw. Because
            // both start at 0, a first call of (0, 0) draws nothing.
            return Math.Abs(_oldCurrent - current) < 0.01f && Math.Abs(_oldMax - max) < 0.01f;
        }
        protected bool NoChanges(float current)
        {
            return Math.Abs(_oldCurrent - current) < 0.01f;
        }
        protected virtual void Reset()
        {
            // Reversed bars start empty at 0, and all other bars start full at 1.
            ImFull.fillAmount = Reversed ? 0 : 1;

            if (ImUnderlay != null)
                ImUnderlay.fillAmount = Reversed ? 0 : 1;
        }
    }
}
