/*
 * Shakes a transform sideways with a damped sine: Shake picks left or right and runs a LeanTween
 * value from 0 to 1 over the configured Time, moving the local position each step and restoring
 * the rest position on completion.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class TransformShaker : MonoBehaviour
    {
        [SerializeField]
        private TweenVibrationSettings _vibrationSettings;
        private Vector3 _initialPos;
        
        private bool _right;
        private int _tweenId = -1;

        public void Shake(bool right)
        {
            _right = right;
            CreateVibrationTween();
        }

        private LTDescr CreateVibrationTween()
        {
            // The rest position is captured only when no shake is running; a new shake started
            // mid-shake replaces the running one and keeps the same rest point.
            if (_tweenId >= 0 && LeanTween.isTweening(_tweenId))
                LeanTween.cancel(_tweenId);
            else
                _initialPos = transform.localPosition;
            LTDescr tween = LeanTween.value(gameObject, t => Vibration(t), 0f, 1.0f, _vibrationSettings.Time)
                .setOnComplete(() => transform.localPosition = _initialPos);
            // uniqueId lets the next shake detect and cancel this one.
            _tweenId = tween.uniqueId;
            return tween;
        }
    
        /// <summary>
        /// t is normalised progress, so Time changes the duration but not the count of swings: with
        /// the defaults the sine covers 8 × 2 = 16 rad, about 2.5 cycles. With the defaults, t =
        /// 0.1 gives 0.9996/0.54 × 0.1 ≈ 0.185 and t = 1 gives −0.288/4.5 × 0.1 ≈ −0.0064 along x.
        /// </summary>
        private void Vibration(float t)
        {
            var settings = _vibrationSettings;
            float vect =
                Mathf.Sin(t * settings.Frequency * settings.ScaleTime) / (t * t * settings.ScaleTime * settings.ScaleTime * settings.Descending + 0.5f);
            Vector3 dir = _right ? Vector3.right : Vector3.left;
            transform.localPosition = _initialPos + dir * (vect * settings.Amplitude);
        }

        [System.Serializable]
        private class TweenVibrationSettings
        {
            public float Time = 0.2f;
            public float Amplitude = 0.1f;
            public float Descending = 1f;
            public float Frequency = 8f;
            public float ScaleTime = 2f;
        }
    }
}
