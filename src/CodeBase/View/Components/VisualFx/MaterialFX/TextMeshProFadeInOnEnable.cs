/*
 * Fades a TextMeshPro in each time its GameObject is enabled: alpha is zeroed, held for Delay
 * seconds, then tweened to 1 over FainInTime.
 */
using Assets.CodeBase.Common.Extensions;
using TMPro;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx.MaterialFX
{
    [RequireComponent((typeof(TextMeshPro)))]
    public class TextMeshProFadeInOnEnable : MonoBehaviour
    {
        public float FainInTime = 0.1f;
        public float Delay = 0.1f;
        private TextMeshPro _text;

        private void Awake()
        {
            _text = GetComponent<TextMeshPro>();
            this.DeactivateGameObject();
        }

        void OnEnable()
        {
            Debug.Log("OnEnable");
            // Zeroed before the sequence starts, so the text stays hidden during the delay.
            _text.alpha = 0f;

            var sequnce = LeanTween.sequence(true);
            sequnce.append(Delay);
            sequnce.append(LeanTween.value(gameObject, (float t) => { _text.alpha = t; }, 0f, 1f, FainInTime));
        }

        void OnDisable()
        {
            Debug.Log("Disable");
            // Cancels this object's tweens, so the next enable restarts the fade from zero.
            LeanTween.cancel(gameObject);
        }
    }
}
