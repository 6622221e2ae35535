// Stand-in for the Unity engine: audio sources and clips that play nothing; a playing source reports isPlaying until its clip's length has elapsed.
using UnityEngine.Audio;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioListener : Behaviour
    {
        public static float volume = 1f;
        public static bool pause;
    }

    public class AudioSource : Behaviour
    {
        private bool _playing;
        private bool _paused;
        private float _startedAt;
        private float _pausedAt;

        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool loop;
        public bool playOnAwake = true;
        public float spatialBlend;
        public AudioMixerGroup outputAudioMixerGroup;

        private static float Now => Time.unscaledTime;

        private float Elapsed => (_paused ? _pausedAt : Now - _startedAt) * Mathf.Abs(pitch);

        public bool isPlaying =>
            _playing && !_paused && isActiveAndEnabled && clip != null && (loop || Elapsed < clip.length);

        public float time
        {
            get
            {
                if (!_playing || clip == null || clip.length <= 0f)
                    return 0f;
                return loop ? Elapsed % clip.length : Mathf.Min(Elapsed, clip.length);
            }
            set
            {
                float p = Mathf.Abs(pitch) > 0f ? Mathf.Abs(pitch) : 1f;
                if (_paused)
                    _pausedAt = value / p;
                else
                    _startedAt = Now - value / p;
            }
        }

        public void Play()
        {
            _playing = true;
            _paused = false;
            _startedAt = Now;
        }

        /// <summary>
        /// Does nothing in this stub; Unity plays the clip once through this source without
        /// changing its clip.
        /// </summary>
        public void PlayOneShot(AudioClip clip)
        {
        }

        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
        }

        public void Stop()
        {
            _playing = false;
            _paused = false;
        }

        public void Pause()
        {
            if (!_playing || _paused)
                return;
            _pausedAt = Now - _startedAt;
            _paused = true;
        }
    }
}
