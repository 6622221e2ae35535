// Stand-in for the Unity engine: Animator and animation assets that keep their values and animate nothing; AnimationCurve evaluates for real.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class AnimationEvent
    {
        public float time;
        public string functionName = string.Empty;
        public float floatParameter;

        public AnimationEvent()
        {
        }

        internal AnimationEvent(AnimationEvent other)
        {
            time = other.time;
            functionName = other.functionName;
            floatParameter = other.floatParameter;
        }
    }

    public class AnimationClip : Object
    {
        private List<AnimationEvent> _events = new List<AnimationEvent>();

        public float length;

        public AnimationEvent[] events
        {
            get
            {
                var copy = new AnimationEvent[_events.Count];
                for (int i = 0; i < copy.Length; i++)
                    copy[i] = new AnimationEvent(_events[i]);
                return copy;
            }
            set
            {
                _events = new List<AnimationEvent>();
                if (value != null)
                    foreach (AnimationEvent e in value)
                        AddEvent(e);
            }
        }

        public void AddEvent(AnimationEvent evt)
        {
            _events.Add(new AnimationEvent(evt));
            _events.Sort((a, b) => a.time.CompareTo(b.time));
        }
    }

    public class RuntimeAnimatorController : Object
    {
        [SerializeField] private AnimationClip[] clips = new AnimationClip[0];

        public virtual AnimationClip[] animationClips => (AnimationClip[])clips.Clone();
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
        private readonly Dictionary<AnimationClip, AnimationClip> _overrides = new Dictionary<AnimationClip, AnimationClip>();

        public RuntimeAnimatorController runtimeAnimatorController;

        public AnimatorOverrideController()
        {
        }

        public AnimatorOverrideController(RuntimeAnimatorController controller)
        {
            runtimeAnimatorController = controller;
        }

        private AnimationClip[] BaseClips => runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : new AnimationClip[0];

        public AnimationClip this[string name]
        {
            get
            {
                foreach (AnimationClip clip in BaseClips)
                    if (clip != null && clip.name == name)
                        return this[clip];
                return null;
            }
            set
            {
                foreach (AnimationClip clip in BaseClips)
                    if (clip != null && clip.name == name)
                        this[clip] = value;
            }
        }

        public AnimationClip this[AnimationClip clip]
        {
            get => _overrides.TryGetValue(clip, out AnimationClip o) && o != null ? o : clip;
            set => _overrides[clip] = value;
        }

        public int overridesCount => BaseClips.Length;

        public override AnimationClip[] animationClips
        {
            get
            {
                AnimationClip[] clips = BaseClips;
                for (int i = 0; i < clips.Length; i++)
                    if (clips[i] != null)
                        clips[i] = this[clips[i]];
                return clips;
            }
        }

        public void GetOverrides(List<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            overrides.Clear();
            foreach (AnimationClip clip in BaseClips)
                overrides.Add(new KeyValuePair<AnimationClip, AnimationClip>(clip, _overrides.TryGetValue(clip, out AnimationClip o) ? o : null));
        }

        public void ApplyOverrides(IList<KeyValuePair<AnimationClip, AnimationClip>> overrides)
        {
            foreach (KeyValuePair<AnimationClip, AnimationClip> pair in overrides)
                if (pair.Key != null)
                    _overrides[pair.Key] = pair.Value;
        }
    }

    public struct AnimatorStateInfo
    {
        internal int ShortHash;
        internal int FullHash;
        internal float Time;
        internal float Length;
        internal float Speed;

        public int shortNameHash => ShortHash;
        public int fullPathHash => FullHash;
        public float normalizedTime => Time;
        public float length => Length;
        public float speed => Speed;
        /// <summary>
        /// Always 1 in this stub; Unity gives the value of the parameter that drives the state's
        /// speed multiplier.
        /// </summary>
        public float speedMultiplier => 1f;

        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == ShortHash || hash == FullHash;
        }
    }

    public class Animator : Behaviour
    {
        private readonly Dictionary<int, object> _parameters = new Dictionary<int, object>();
        private readonly Dictionary<int, AnimatorStateInfo> _states = new Dictionary<int, AnimatorStateInfo>();
        private readonly Dictionary<int, float> _layerWeights = new Dictionary<int, float>();

        public float speed = 1f;
        public RuntimeAnimatorController runtimeAnimatorController;

        // CRC-32 of the UTF-8 name, like Unity's.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? string.Empty))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        /// <summary>
        /// Any id is stored and read back, and an id never set gives false or 0; Unity holds only
        /// the parameters defined in its controller and warns about other names.
        /// </summary>
        private T Get<T>(int id) => _parameters.TryGetValue(id, out object v) && v is T t ? t : default;

        /// <summary>
        /// A trigger stays set until ResetTrigger is called; in Unity a transition that uses the
        /// trigger also clears it.
        /// </summary>
        public void SetTrigger(string name) => _parameters[StringToHash(name)] = true;
        public void SetTrigger(int id) => _parameters[id] = true;
        public void ResetTrigger(string name) => _parameters[StringToHash(name)] = false;
        public void ResetTrigger(int id) => _parameters[id] = false;
        public void SetBool(string name, bool value) => _parameters[StringToHash(name)] = value;
        public void SetBool(int id, bool value) => _parameters[id] = value;
        public bool GetBool(string name) => Get<bool>(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);
        public void SetFloat(string name, float value) => _parameters[StringToHash(name)] = value;
        public void SetFloat(int id, float value) => _parameters[id] = value;
        public float GetFloat(string name) => Get<float>(StringToHash(name));
        public float GetFloat(int id) => Get<float>(id);
        public void SetInteger(string name, int value) => _parameters[StringToHash(name)] = value;
        public void SetInteger(int id, int value) => _parameters[id] = value;

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            int dot = stateName.LastIndexOf('.');
            int shortHash = StringToHash(dot >= 0 ? stateName.Substring(dot + 1) : stateName);
            int fullHash = StringToHash(dot >= 0 ? stateName : "Base Layer." + stateName);
            Enter(layer, shortHash, fullHash, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity) =>
            Enter(layer, stateNameHash, stateNameHash, normalizedTime);

        /// <summary>
        /// The state is only recorded, with layer -1 put on layer 0. Its normalizedTime stays where
        /// it was set and its length is fixed at 1, whereas Unity plays the state so its time
        /// advances each frame.
        /// </summary>
        private void Enter(int layer, int shortHash, int fullHash, float normalizedTime)
        {
            _states[Mathf.Max(0, layer)] = new AnimatorStateInfo
            {
                ShortHash = shortHash,
                FullHash = fullHash,
                Time = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime,
                Length = 1f,
                Speed = speed
            };
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) =>
            _states.TryGetValue(layerIndex, out AnimatorStateInfo info) ? info : new AnimatorStateInfo { Length = 1f, Speed = speed };

        // States are entered at once (Play/CrossFade), so no layer is ever in a transition.
        public bool IsInTransition(int layerIndex) => false;

        // Layers are not known without the controller's data; "Base Layer" is 0.
        public int GetLayerIndex(string layerName) => layerName == "Base Layer" ? 0 : -1;

        public void SetLayerWeight(int layerIndex, float weight) => _layerWeights[layerIndex] = weight;

        // The controller's states are not known here.
        public bool HasState(int layerIndex, int stateID) => false;

        /// <summary>
        /// Clears parameters and states, so the getters then give false or 0; Unity instead resets
        /// the parameters to the defaults held in the controller.
        /// </summary>
        public void Rebind()
        {
            _parameters.Clear();
            _states.Clear();
        }
    }

    public abstract class StateMachineBehaviour : ScriptableObject
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }

        public virtual void OnStateExit(Animator animator, AnimatorStateInfo stateInfo, int layerIndex)
        {
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        public bool isPlaying { get; private set; }

        /// <summary>
        /// isPlaying stays true until Stop; in Unity it turns false once a non-looping clip ends.
        /// </summary>
        public bool Play()
        {
            isPlaying = clip != null;
            return isPlaying;
        }

        /// <summary>
        /// Reports success for any name, whether or not a clip has it; Unity returns false when no
        /// clip of that name can be played.
        /// </summary>
        public bool Play(string animation)
        {
            isPlaying = true;
            return true;
        }

        public void Stop() => isPlaying = false;
    }

    public struct Keyframe
    {
        public float time;
        public float value;
        public float inTangent;
        public float outTangent;

        public Keyframe(float time, float value, float inTangent, float outTangent)
        {
            this.time = time;
            this.value = value;
            this.inTangent = inTangent;
            this.outTangent = outTangent;
        }
    }

    [Serializable]
    public class AnimationCurve
    {
        public Keyframe[] keys;

        public AnimationCurve()
            : this(new Keyframe[0])
        {
        }

        public AnimationCurve(params Keyframe[] keys)
        {
            this.keys = keys ?? new Keyframe[0];
        }

        public static AnimationCurve Linear(float timeStart, float valueStart, float timeEnd, float valueEnd)
        {
            float slope = timeEnd != timeStart ? (valueEnd - valueStart) / (timeEnd - timeStart) : 0f;
            return new AnimationCurve(new Keyframe(timeStart, valueStart, 0f, slope), new Keyframe(timeEnd, valueEnd, slope, 0f));
        }

        // Cubic Hermite between the surrounding keys, clamped outside them.
        public float Evaluate(float time)
        {
            if (keys == null || keys.Length == 0)
                return 0f;
            if (time <= keys[0].time)
                return keys[0].value;
            Keyframe last = keys[keys.Length - 1];
            if (time >= last.time)
                return last.value;
            for (int i = 0; i < keys.Length - 1; i++)
            {
                Keyframe a = keys[i];
                Keyframe b = keys[i + 1];
                if (time > b.time)
                    continue;
                float dt = b.time - a.time;
                if (dt <= 0f)
                    return b.value;
                if (float.IsInfinity(a.outTangent) || float.IsInfinity(b.inTangent))
                    return a.value;
                float t = (time - a.time) / dt;
                float t2 = t * t;
                float t3 = t2 * t;
                return (2f * t3 - 3f * t2 + 1f) * a.value
                       + (t3 - 2f * t2 + t) * dt * a.outTangent
                       + (-2f * t3 + 3f * t2) * b.value
                       + (t3 - t2) * dt * b.inTangent;
            }
            return last.value;
        }
    }
}
