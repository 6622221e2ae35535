// Stand-in for the Unity engine: particle systems that emit nothing; playing lasts for the main module's duration unless it loops.
namespace UnityEngine
{
    public class ParticleSystemRenderer : Renderer
    {
    }

    public class ParticleSystem : Component
    {
        private readonly Settings _settings = new Settings();
        private bool _started;
        private bool _stopped;
        private float _startedAt;

        // Stand-in helper: the values the module structs read and write.
        internal sealed class Settings
        {
            public bool PlayOnAwake = true;
            public bool Loop = true;
            public float Duration = 5f;
            public MinMaxCurve StartLifetime = new MinMaxCurve(5f);
            public bool UseUnscaledTime;
            public Vector3 ShapePosition;
            public Vector3 ShapeRotation;
            public Vector3 ShapeScale = Vector3.one;
            public MinMaxCurve RateOverTime = new MinMaxCurve(10f);
        }

        public struct MinMaxCurve
        {
            public float constantMin;
            public float constantMax;

            public MinMaxCurve(float constant)
            {
                constantMin = constantMax = constant;
            }

            public float constant
            {
                get => constantMax;
                set => constantMin = constantMax = value;
            }

            public static implicit operator MinMaxCurve(float constant) => new MinMaxCurve(constant);
        }

        public struct MainModule
        {
            private readonly Settings _s;

            internal MainModule(Settings settings)
            {
                _s = settings;
            }

            public bool playOnAwake
            {
                get => _s.PlayOnAwake;
                set => _s.PlayOnAwake = value;
            }

            public bool loop
            {
                get => _s.Loop;
                set => _s.Loop = value;
            }

            public float duration
            {
                get => _s.Duration;
                set => _s.Duration = value;
            }


        }

        public struct ShapeModule
        {
            private readonly Settings _s;

            internal ShapeModule(Settings settings)
            {
                _s = settings;
            }

            public Vector3 position
            {
                get => _s.ShapePosition;
                set => _s.ShapePosition = value;
            }

            public Vector3 rotation
            {
                get => _s.ShapeRotation;
                set => _s.ShapeRotation = value;
            }

            public Vector3 scale
            {
                get => _s.ShapeScale;
                set => _s.ShapeScale = value;
            }
        }

        public struct EmissionModule
        {
            private readonly Settings _s;

            internal EmissionModule(Settings settings)
            {
                _s = settings;
            }

            public MinMaxCurve rateOverTime
            {
                get => _s.RateOverTime;
                set => _s.RateOverTime = value;
            }
        }

        public MainModule main => new MainModule(_settings);
        public ShapeModule shape => new ShapeModule(_settings);
        public EmissionModule emission => new EmissionModule(_settings);

        private float Now => _settings.UseUnscaledTime ? Time.unscaledTime : Time.time;

        // Seconds since play began, or -1 when not playing; play-on-awake counts from the first look.
        private float Elapsed()
        {
            if (!_started && !_stopped && _settings.PlayOnAwake && gameObject.activeInHierarchy)
                Begin();
            return _started ? Now - _startedAt : -1f;
        }

        private void Begin()
        {
            _started = true;
            _stopped = false;
            _startedAt = Now;
        }

        public bool isPlaying
        {
            get
            {
                float t = Elapsed();
                return t >= 0f && (_settings.Loop || t < _settings.Duration);
            }
        }

        public bool IsAlive(bool withChildren = true)
        {
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this && child.IsAlive(false))
                        return true;
            float t = Elapsed();
            // Without particles, life is judged by time alone: alive while looping, or until
            // duration plus the largest start lifetime, e.g. 5 + 5 = 10 s with the defaults; Unity
            // instead checks for live particles or further emission.
            return t >= 0f && (_settings.Loop || t < _settings.Duration + _settings.StartLifetime.constantMax);
        }

        public void Play(bool withChildren = true)
        {
            Begin();
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Play(false);
        }

        public void Stop(bool withChildren = true)
        {
            // Stop ends play and IsAlive at once here, while Unity's default stop only halts
            // emission and the system stays alive until its particles die.
            _started = false;
            _stopped = true;
            if (withChildren)
                foreach (ParticleSystem child in GetComponentsInChildren<ParticleSystem>())
                    if (child != this)
                        child.Stop(false);
        }

        /// <summary>
        /// Does nothing in this stub, where no particles exist, unlike Unity, which removes the
        /// system's live particles.
        /// </summary>
        public void Clear(bool withChildren = true)
        {
        }
    }
}
