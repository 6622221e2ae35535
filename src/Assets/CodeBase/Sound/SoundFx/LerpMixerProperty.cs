/*
 * Eases a mixer property toward a target Value each frame. Each step moves the property a fraction
 * of the remaining gap, snapping to the target once the two are approximately equal. For example,
 * with a speed of 10 and a frame of 0.02, the step covers 20% of the gap.
 */
using UnityEngine;

namespace Assets.CodeBase.Sound.SoundFx
{
    public class LerpMixerProperty : MonoBehaviour
    {
        public float LerpSpeed = 10;
        public MixerPropertyWrapper Property;

        public float Value { get; set; }

        private void Start()
        {
            // Starting from the property's current value prevents a jump on the first frame.
            Value = Property.Value;
        }

        private void Update()
        {
            if (Mathf.Approximately(Property.Value, Value))
            {
                Property.Value = Value;
                return;
            }
            Property.Value = Mathf.Lerp(Property.Value, Value, Time.deltaTime * LerpSpeed);
        }
    }
}
