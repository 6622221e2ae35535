/*
 * Pushes Value into a named exposed parameter of an AudioMixer. Awake can first pull the mixer's
 * current value, and LateUpdate writes only when Value has changed since the last write.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Assets.CodeBase.Sound.SoundFx
{
    public class MixerPropertyWrapper : MonoBehaviour
    {
        public bool PullValueOnAwake = true;
        public AudioMixer Mixer;
        public string Property;
        public float Value;

        private float _lastValue;

        private void Awake()
        {
            if (PullValueOnAwake)
                Mixer.GetFloat(Property, out Value);
        }

        private void LateUpdate()
        {
            // LateUpdate runs after Update, so a change from a LerpMixerProperty reaches the mixer
            // in that same frame.
            if (_lastValue == Value)
                return;
            Mixer.SetFloat(Property, Value);
            _lastValue = Value;
        }
    }
}
