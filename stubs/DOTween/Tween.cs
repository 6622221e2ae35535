// Working replacement of DOTween (written from the calls in src/): tweens, their settings and the frame-driven manager.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening
{
    public delegate void TweenCallback();

    /// <summary>
    /// Only Linear and OutQuad exist here, while DOTween's Ease has many more members; OutQuad is
    /// the default both here and in DOTween.
    /// </summary>
    public enum Ease
    {
        Linear,
        OutQuad
    }

    public abstract class Tween
    {
        internal object Target;
        /// <summary>
        /// No SetId extension is given in this stub, unlike DOTween, so nothing here sets Id and it
        /// stays null unless assigned directly.
        /// </summary>
        internal object Id;
        internal float Duration;
        internal int Loops = 1;
        internal Ease EaseType = Ease.OutQuad;
        internal bool SpeedBased;
        internal TweenCallback OnCompleteCallback;

        private float _elapsed;
        private int _completedLoops;
        private bool _started;

        internal bool Active { get; private set; } = true;

        public void Kill(bool complete = false)
        {
            if (!Active)
                return;
            if (complete)
                Complete();
            Active = false;
            TweenManager.Remove(this);
        }

        // Jumps to the end and calls OnComplete; a tween that loops forever is left alone.
        public void Complete()
        {
            if (!Active || Loops == -1)
                return;
            StartIfNeeded();
            Apply(1f);
            Finish();
        }

        internal void Restart()
        {
            _elapsed = 0f;
            _completedLoops = 0;
            if (_started)
                Apply(0f);
        }

        // Called at the first update: reads the start values (and turns a speed into a duration).
        protected abstract void Start();

        // Sets the value for a share of the way, eased.
        protected abstract void Apply(float ratio);

        // Length of the way, for tweens whose Duration is a speed.
        protected virtual float Length()
        {
            return Duration;
        }

        internal void Update(float deltaTime)
        {
            StartIfNeeded();
            _elapsed += deltaTime;
            while (Duration > 0f && _elapsed >= Duration && (Loops == -1 || _completedLoops + 1 < Loops))
            {
                _elapsed -= Duration;
                _completedLoops++;
            }

            if (Duration <= 0f || _elapsed >= Duration)
            {
                Apply(1f);
                Finish();
                return;
            }

            Apply(Evaluate(_elapsed / Duration));
        }

        private void StartIfNeeded()
        {
            if (_started)
                return;
            _started = true;
            Start();
            if (SpeedBased)
                Duration = Duration > 0f ? Length() / Duration : 0f;
        }

        private void Finish()
        {
            Active = false;
            TweenManager.Remove(this);
            OnCompleteCallback?.Invoke();
        }

        private float Evaluate(float t)
        {
            return EaseType == Ease.Linear ? t : t * (2f - t);
        }
    }

    public abstract class Tweener : Tween
    {
    }

    public static class TweenSettingsExtensions
    {
        public static T SetTarget<T>(this T tween, object target) where T : Tween
        {
            tween.Target = target;
            return tween;
        }

        public static T SetEase<T>(this T tween, Ease ease) where T : Tween
        {
            tween.EaseType = ease;
            return tween;
        }

        // -1 loops forever.
        public static T SetLoops<T>(this T tween, int loops) where T : Tween
        {
            tween.Loops = loops == 0 ? 1 : loops;
            return tween;
        }

        // The duration given at creation becomes a speed in units per second.
        public static T SetSpeedBased<T>(this T tween) where T : Tween
        {
            tween.SpeedBased = true;
            return tween;
        }

        public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween
        {
            tween.OnCompleteCallback = action;
            return tween;
        }
    }

    public static class DOTween
    {
        /// <summary>
        /// Returns a plain Tweener, where DOTween returns TweenerCore&lt;float, float,
        /// FloatOptions&gt;, so only the settings extensions in this stub can be chained on it.
        /// </summary>
        public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
        {
            return TweenManager.Add(new FloatTweener(getter, setter, endValue, duration));
        }

        // Swings the value along the direction and back, each swing smaller, ending where it began.
        public static TweenerCore<Vector3, Vector3[], Plugins.Options.Vector3ArrayOptions> Punch(
            DOGetter<Vector3> getter, DOSetter<Vector3> setter, Vector3 direction, float duration, int vibrato = 10, float elasticity = 1f)
        {
            int swings = Math.Max(2, (int)(vibrato * duration));
            return TweenManager.Add(new OffsetTweener(getter, setter, duration, t =>
            {
                float wave = MathF.Sin(MathF.PI * swings * t);
                if (wave < 0f)
                    wave *= elasticity;
                return direction * (wave * (1f - t));
            }));
        }

        // Jerks the value to random offsets (vibrato per second), ending where it began.
        public static TweenerCore<Vector3, Vector3[], Plugins.Options.Vector3ArrayOptions> Shake(
            DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, float strength = 3f, int vibrato = 10,
            float randomness = 90f, bool ignoreZAxis = true, bool fadeOut = true)
        {
            int steps = Math.Max(2, (int)(vibrato * duration));
            var offsets = new Dictionary<int, Vector3> { [0] = Vector3.zero, [steps] = Vector3.zero };
            float angle = UnityEngine.Random.Range(0f, 360f);

            Vector3 OffsetAt(int step)
            {
                if (offsets.TryGetValue(step, out Vector3 offset))
                    return offset;
                angle = angle + 180f + UnityEngine.Random.Range(-randomness, randomness);
                float size = strength * (fadeOut ? 1f - (float)step / steps : 1f);
                float radians = angle * MathF.PI / 180f;
                float z = ignoreZAxis ? 0f : UnityEngine.Random.Range(-1f, 1f) * size;
                offset = new Vector3(MathF.Cos(radians) * size, MathF.Sin(radians) * size, z);
                offsets[step] = offset;
                return offset;
            }

            return TweenManager.Add(new OffsetTweener(getter, setter, duration, t =>
            {
                float position = t * steps;
                int step = Math.Min((int)position, steps - 1);
                Vector3 from = OffsetAt(step);
                Vector3 to = OffsetAt(step + 1);
                return from + (to - from) * (position - step);
            }));
        }

        // Restarts the running tweens with this target and id; returns how many.
        public static int Restart(object target, object id, bool includeDelay = true)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.All())
            {
                if (Equals(tween.Target, target) && Equals(tween.Id, id))
                {
                    tween.Restart();
                    count++;
                }
            }

            return count;
        }
    }

    internal static class TweenManager
    {
        private static readonly List<Tween> Tweens = new List<Tween>();
        private static TweenRunner _runner;

        public static T Add<T>(T tween) where T : Tween
        {
            if (_runner == null)
            {
                var host = new GameObject("[DOTween]");
                UnityEngine.Object.DontDestroyOnLoad(host);
                _runner = host.AddComponent<TweenRunner>();
            }

            Tweens.Add(tween);
            return tween;
        }

        public static void Remove(Tween tween)
        {
            Tweens.Remove(tween);
        }

        public static Tween[] All()
        {
            return Tweens.ToArray();
        }

        public static void Update(float deltaTime)
        {
            foreach (Tween tween in Tweens.ToArray())
            {
                if (tween.Active)
                    tween.Update(deltaTime);
            }
        }
    }

    // Hidden component whose Update advances the tweens.
    internal class TweenRunner : MonoBehaviour
    {
        private void Update()
        {
            // Tweens advance by Time.deltaTime alone. This stub has no pause, delay, time scale or
            // unscaled-time update, all of which DOTween offers.
            TweenManager.Update(Time.deltaTime);
        }
    }

    internal class FloatTweener : Tweener
    {
        private readonly DOGetter<float> _getter;
        private readonly DOSetter<float> _setter;
        private readonly float _end;
        private float _start;

        public FloatTweener(DOGetter<float> getter, DOSetter<float> setter, float end, float duration)
        {
            _getter = getter;
            _setter = setter;
            _end = end;
            Duration = duration;
        }

        protected override void Start()
        {
            _start = _getter();
        }

        protected override void Apply(float ratio)
        {
            _setter(_start + (_end - _start) * ratio);
        }

        protected override float Length()
        {
            return Math.Abs(_end - _start);
        }
    }

    // Adds an offset, worked out from the time share, to the value the tween started from.
    internal class OffsetTweener : TweenerCore<Vector3, Vector3[], Plugins.Options.Vector3ArrayOptions>
    {
        private readonly DOGetter<Vector3> _getter;
        private readonly DOSetter<Vector3> _setter;
        private readonly Func<float, Vector3> _offset;
        private Vector3 _start;

        public OffsetTweener(DOGetter<Vector3> getter, DOSetter<Vector3> setter, float duration, Func<float, Vector3> offset)
        {
            _getter = getter;
            _setter = setter;
            _offset = offset;
            Duration = duration;
            EaseType = Ease.Linear;
        }

        protected override void Start()
        {
            _start = _getter();
        }

        protected override void Apply(float ratio)
        {
            _setter(_start + _offset(ratio));
        }
    }
}

namespace DG.Tweening.Core
{
    public delegate T DOGetter<out T>();

    public delegate void DOSetter<in T>(T pNewValue);

    public abstract class TweenerCore<T1, T2, TPlugOptions> : Tweener where TPlugOptions : struct
    {
    }
}

namespace DG.Tweening.Plugins.Options
{
    public struct Vector3ArrayOptions
    {
    }
}
