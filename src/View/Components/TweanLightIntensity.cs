/*
 * Animates a Light's intensity with LeanTween. Every enable tweens it from From to To over Time.
 * Flash raises it from To up to FlashIntensity and then lowers it to zero, and each half takes
 * FlashTime.
 */
using UnityEngine;

namespace View.Components
{
    public class TweanLightIntensity : MonoBehaviour
    {
        public Light Light;
        public float From;
        public float To;
        public float Time;
        public float FlashIntensity;
        public float FlashTime = 0.15f;
        public bool FlashOnEnable;

        private void OnEnable()
        {
            // Flash and the main tween both run on this GameObject and both write Light.intensity
            // while they overlap.
            if (FlashOnEnable)
            {
                Flash();
            }
            
            LeanTween.value(gameObject, v =>
            {
                Light.intensity = v;
            }, From, To, Time);
        }

        [JetBrains.Annotations.UsedImplicitly]
        public void Flash()
        {
            LeanTween.value(gameObject, v =>
            {
                Light.intensity = v;
            }, To, FlashIntensity, FlashTime)
                     .setOnComplete(() =>
                     {
                         // The fall ends at zero rather than back at To.
                         LeanTween.value(gameObject, v => Light.intensity = v, FlashIntensity, 0, FlashTime);
                     });
        }
    }
}
