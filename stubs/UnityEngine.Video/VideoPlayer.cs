// Stand-in for the Unity engine: a video player that shows nothing but runs its clip's length over frames and raises its events.
using System.Collections.Generic;

namespace UnityEngine.Video
{
    public class VideoClip : Object
    {
        public double length;
    }

    public class VideoPlayer : Behaviour
    {
        public delegate void EventHandler(VideoPlayer source);

        private VideoClip _clip;
        private bool _playing;
        private bool _preparing;
        private bool _prepared;
        private bool _autoPlayed;
        private int _playFrame;
        private double _time;
        private event EventHandler LoopPointReached;
        private event EventHandler PrepareCompleted;

        public bool playOnAwake = true;

        public event EventHandler loopPointReached
        {
            add
            {
                VideoTicker.Ensure();
                LoopPointReached += value;
            }
            remove => LoopPointReached -= value;
        }

        public event EventHandler prepareCompleted
        {
            add
            {
                VideoTicker.Ensure();
                PrepareCompleted += value;
            }
            remove => PrepareCompleted -= value;
        }

        public VideoClip clip
        {
            get => _clip;
            set
            {
                VideoTicker.Ensure();
                _clip = value;
                _playing = false;
                _prepared = false;
                _time = 0;
            }
        }

        public bool isPlaying => _playing;

        public double time
        {
            get
            {
                VideoTicker.Ensure();
                return _time;
            }
            set => _time = value;
        }

        public void Prepare()
        {
            VideoTicker.Ensure();
            if (!_prepared)
                _preparing = true;
        }

        public void Play()
        {
            VideoTicker.Ensure();
            _autoPlayed = true;
            if (_clip == null)
                return;
            _prepared = true;
            _preparing = false;
            _playing = true;
            _playFrame = Time.frameCount;
        }

        public void Stop()
        {
            _playing = false;
            _preparing = false;
            _prepared = false;
            _time = 0;
        }

        // One frame of playback: finishes a pending Prepare, starts play-on-awake, and reaches the loop point.
        internal void Tick(float deltaTime)
        {
            if (!isActiveAndEnabled)
                return;
            if (_preparing)
            {
                _preparing = false;
                _prepared = true;
                PrepareCompleted?.Invoke(this);
            }
            // Play-on-awake starts at the first tick after the ticker exists, not on Awake as in
            // Unity; an earlier Play call, even with no clip, prevents it.
            if (!_autoPlayed && playOnAwake && _clip != null)
                Play();
            if (!_playing || _playFrame == Time.frameCount)
                return;
            _time += deltaTime;
            double length = _clip != null ? _clip.length : 0;
            if (_time < length)
                return;
            _time = length;
            _playing = false;
            LoopPointReached?.Invoke(this);
        }
    }

    // Stand-in helper: a hidden object whose Update advances every video player by a frame.
    internal class VideoTicker : MonoBehaviour
    {
        private static VideoTicker _instance;

        /// <summary>
        /// Creates the single hidden ticker when none exists; the event adders, clip setter, time
        /// getter, Prepare and Play call it, while Unity advances video players itself with no
        /// scene object.
        /// </summary>
        internal static void Ensure()
        {
            if (_instance != null)
                return;
            var host = new GameObject("VideoPlayerTicker") { hideFlags = HideFlags.HideAndDontSave };
            DontDestroyOnLoad(host);
            _instance = host.AddComponent<VideoTicker>();
        }

        private void Update()
        {
            foreach (VideoPlayer player in new List<VideoPlayer>(FindObjectsOfType<VideoPlayer>()))
                player.Tick(Time.unscaledDeltaTime);
        }
    }
}
