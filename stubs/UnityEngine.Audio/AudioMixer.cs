// Stand-in for the Unity engine: audio mixer assets that keep their parameter values and mix nothing.
using System.Collections.Generic;

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        private readonly Dictionary<string, float> _values = new Dictionary<string, float>();

        public bool SetFloat(string name, float value)
        {
            _values[name] = value;
            return true;
        }

        // Every name counts as an exposed parameter; one never set reads as 0 dB.
        public bool GetFloat(string name, out float value)
        {
            if (!_values.TryGetValue(name, out value))
                value = 0f;
            return true;
        }
    }

    public class AudioMixerGroup : Object
    {
    }

    // Mixes nothing, so a transition has nothing to change.
    public class AudioMixerSnapshot : Object
    {
        public void TransitionTo(float timeToReach)
        {
        }
    }
}
