/*
 * Plain-object tween of one 0–1 value on a caller's GameObject, reporting every step through
 * OnProgress; TurnOn runs toward 1 and TurnOff toward 0.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    public class TweenFloatValue : IProgress
    {
        public Action<float> OnProgress { get; set; }
     
        private float _current;
        private LTDescr _anim;

        public TweenFloatValue()
        {
            _current = 0f;
        }

        public void TurnOn(GameObject gameObject, float time) => StartTween(gameObject, 0f, 1f, time);

        public void TurnOff(GameObject gameObject, float time) => StartTween(gameObject, 1f, 0f, time);

        private void StartTween(GameObject gameObject, float start, float end, float time)
        {
            float realStart = start;
            float realTime = time;
            // Reversing mid-tween resumes from the current value at the same speed: TurnOn at
            // 0.75, then TurnOff with time 0.4, runs 0.75 to 0 in 0.4 × (0−0.75)/(0−1) = 0.3 s.
            // When idle, it starts from the nominal endpoint, not from _current.
            if (_anim != null)
            {
                Cancel(gameObject);
                realStart = _current;
                realTime *= (end - _current) / (end - start);
            }

            _anim = LeanTween.value(gameObject, SetValue, realStart, end, realTime).setOnComplete(OnEndTween);
        }

        private void OnEndTween()
        {
            // Cleared on completion, so the next call is treated as idle.
            _anim = null;
        }

        public void SetValue(float value)
        {
            _current = value;
            OnProgress?.Invoke(value);
        }

        private void Cancel(GameObject gameObject)
        {
            if (_anim != null)
            {
                LeanTween.cancel(gameObject, _anim.id);
            }
            _anim = null;
        }
    }

}
