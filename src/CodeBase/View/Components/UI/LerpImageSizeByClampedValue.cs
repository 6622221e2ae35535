/*
 * Sets an image's RectTransform size from a value clamped to 0–1 by interpolating size keys sorted
 * from high to low value. UpdateSize computes the target with CalculateSize and uses a LeanTween
 * size tween only when Animate is on and the value moved more than AnimationEpsilon since the
 * previous call; otherwise it snaps. SetSize and TweenSize both cancel the stored tween first, so
 * this component runs at most one size tween at a time.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace CodeBase.View.Components.UI
{
    public class LerpImageSizeByClampedValue : MonoBehaviour
    {
        public Image Image;
        public List<SizeToValue> HighToLowValue;
        private const float AnimationEpsilon = 0.05f;
        
        public bool Animate;
        public float Time;
        private float _oldValue;
        private Vector2 _newSize;
        private Vector2 _startSize;
        private int _tweenId = -1;

        private void Start()
        {
            _startSize = Image.rectTransform.sizeDelta;
        }

        public void ResetSize()
        {
            SetSize(_startSize);
        }

        public void UpdateSize(float value)
        {
            value = Mathf.Clamp(value, 0f, 1f);
            _newSize = CalculateSize(value, HighToLowValue);

            if (Animate && ChangeExceedsEpsilon(value))
            {
                TweenSize(_newSize);
            }
            else
            {
                SetSize(_newSize);  
            }

            // Stored after clamping, so the next epsilon check compares clamped values; it starts
            // at 0.
            _oldValue = value;
        }

        private void SetSize(Vector2 newSize)
        {
            LeanTween.cancel(_tweenId);
            Image.rectTransform.sizeDelta = newSize;
        }

        private void TweenSize(Vector2 newSize)
        {
            LeanTween.cancel(_tweenId);
            // uniqueId is kept so the next SetSize or TweenSize can cancel this tween.
            _tweenId = LeanTween.size(Image.rectTransform, newSize, Time).uniqueId;
        }

        /// <summary>
        /// Example: moving from 0.30 to 0.33 changes by 0.03 and snaps; moving to 0.40 changes by
        /// 0.10 and tweens.
        /// </summary>
        private bool ChangeExceedsEpsilon(float value) => Mathf.Abs(value - _oldValue) > AnimationEpsilon;

        /// <summary>
        /// Same walk as the color lerp: for 0.75 between keys 1 and 0.5, progress is 0.5 and x and
        /// y each land halfway. Returns Vector2.zero for an empty list or a value above every key.
        /// </summary>
        private Vector2 CalculateSize(float value, List<SizeToValue> highToLowValue)
        {
            var result = Vector2.zero;
            for (var i = 0; i < highToLowValue.Count; i++)
            {
                var sizeByValue = highToLowValue[i];
                if (Mathf.Abs(value - sizeByValue.SliderValue) < float.Epsilon)
                {
                    result = sizeByValue.Size;
                    return result;
                }
                
                if (!(value < sizeByValue.SliderValue))
                    continue;
                
                if (i < highToLowValue.Count - 1)
                {
                    if (value > highToLowValue[i + 1].SliderValue)
                    {
                        var nextSizeToValue = highToLowValue[i + 1];
                        
                        var lerpProgress =
                            (sizeByValue.SliderValue - value) / (sizeByValue.SliderValue - nextSizeToValue.SliderValue);
                        
                        var x =  Mathf.LerpUnclamped(sizeByValue.Size.x, nextSizeToValue.Size.x, lerpProgress);
                        var y =  Mathf.LerpUnclamped(sizeByValue.Size.y, nextSizeToValue.Size.y, lerpProgress);
                        result = new Vector2(x, y);
                        return result;
                    }
                }
                
                result = sizeByValue.Size;
                
            }
            return result;
        }
    }
}
