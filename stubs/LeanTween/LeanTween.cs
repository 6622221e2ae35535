// Working replacement of LeanTween (written from the calls in src/): tweens values and transforms over the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// Holds nine ease types only; LeanTween's own enum has many more, such as easeOutQuad and
/// easeInOutSine.
/// </summary>
public enum LeanTweenType
{
    linear,
    easeInQuad,
    easeInCubic,
    easeInOutCubic,
    easeInQuart,
    easeOutQuint,
    easeInSine,
    easeOutCirc,
    easeOutBounce
}

public static class LeanTween
{
    private static readonly List<LTDescr> Tweens = new List<LTDescr>();
    private static int _lastId;
    private static LeanTweenRunner _runner;

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        return Add(new LTDescr(gameObject, time, ratio => callOnUpdate(Lerp(from, to, ratio))));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector2> callOnUpdate, Vector2 from, Vector2 to, float time)
    {
        return Add(new LTDescr(gameObject, time, ratio => callOnUpdate(Lerp(from, to, ratio))));
    }

    public static LTDescr value(GameObject gameObject, Action<Vector3> callOnUpdate, Vector3 from, Vector3 to, float time)
    {
        return Add(new LTDescr(gameObject, time, ratio => callOnUpdate(Lerp(from, to, ratio))));
    }

    public static LTDescr value(GameObject gameObject, Action<Color> callOnUpdate, Color from, Color to, float time)
    {
        return Add(new LTDescr(gameObject, time, ratio => callOnUpdate(Lerp(from, to, ratio))));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            Vector3 from = transform.position;
            return ratio => transform.position = Lerp(from, to, ratio);
        });
    }

    // Moves along cubic Bezier curves given four points each: start, end control, start control, end.
    public static LTDescr move(GameObject gameObject, Vector3[] to, float time)
    {
        Transform transform = gameObject.transform;
        return Add(new LTDescr(gameObject, time, ratio => transform.position = BezierPoint(to, ratio)));
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            Vector3 from = transform.localPosition;
            return ratio => transform.localPosition = Lerp(from, to, ratio);
        });
    }

    public static LTDescr moveX(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            float from = transform.position.x;
            return ratio =>
            {
                Vector3 position = transform.position;
                position.x = Lerp(from, to, ratio);
                transform.position = position;
            };
        });
    }

    public static LTDescr moveY(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            float from = transform.position.y;
            return ratio =>
            {
                Vector3 position = transform.position;
                position.y = Lerp(from, to, ratio);
                transform.position = position;
            };
        });
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            Vector3 from = transform.localScale;
            return ratio => transform.localScale = Lerp(from, to, ratio);
        });
    }

    // Turns the z angle the short way round.
    public static LTDescr rotateZ(GameObject gameObject, float to, float time)
    {
        Transform transform = gameObject.transform;
        return AddFromStart(gameObject, time, () =>
        {
            float from = transform.eulerAngles.z;
            float delta = ((to - from) % 360f + 540f) % 360f - 180f;
            float target = from + delta;
            return ratio =>
            {
                Vector3 angles = transform.eulerAngles;
                angles.z = Lerp(from, target, ratio);
                transform.eulerAngles = angles;
            };
        });
    }

    public static LTDescr size(RectTransform rectTransform, Vector2 to, float time)
    {
        return AddFromStart(rectTransform.gameObject, time, () =>
        {
            Vector2 from = rectTransform.sizeDelta;
            return ratio => rectTransform.sizeDelta = Lerp(from, to, ratio);
        });
    }

    // Fades the object's SpriteRenderer, or else the SpriteRenderers below it.
    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return AddFromStart(gameObject, time, () =>
        {
            SpriteRenderer own = gameObject.GetComponent<SpriteRenderer>();
            SpriteRenderer[] renderers = own != null ? new[] { own } : gameObject.GetComponentsInChildren<SpriteRenderer>();
            var from = new float[renderers.Length];
            for (int i = 0; i < renderers.Length; i++)
                from[i] = renderers[i].color.a;

            return ratio =>
            {
                for (int i = 0; i < renderers.Length; i++)
                {
                    if (renderers[i] == null)
                        continue;
                    Color color = renderers[i].color;
                    color.a = Lerp(from[i], to, ratio);
                    renderers[i].color = color;
                }
            };
        });
    }

    public static LTDescr alphaCanvas(CanvasGroup canvasGroup, float to, float time)
    {
        return AddFromStart(canvasGroup.gameObject, time, () =>
        {
            float from = canvasGroup.alpha;
            return ratio => canvasGroup.alpha = Lerp(from, to, ratio);
        });
    }

    public static LTSeq sequence(bool initSequence = true)
    {
        return new LTSeq(NextId());
    }

    public static void cancel(int uniqueId)
    {
        cancel(uniqueId, false);
    }

    public static void cancel(int uniqueId, bool callOnComplete)
    {
        foreach (LTDescr tween in Tweens.ToArray())
        {
            if (tween.id == uniqueId || tween.SequenceId == uniqueId)
                Cancel(tween, callOnComplete);
        }
    }

    public static bool isTweening(int uniqueId)
    {
        return Tweens.Exists(tween => tween.id == uniqueId);
    }

    public static void cancel(GameObject gameObject)
    {
        foreach (LTDescr tween in Tweens.ToArray())
        {
            if (tween.Target == gameObject)
                Cancel(tween, false);
        }
    }

    public static void cancel(GameObject gameObject, int uniqueId)
    {
        foreach (LTDescr tween in Tweens.ToArray())
        {
            if (tween.id == uniqueId && tween.Target == gameObject)
                Cancel(tween, false);
        }
    }

    internal static LTDescr DelayedCall(Action callback)
    {
        return Add(new LTDescr(null, 0f, _ => { }).setOnComplete(callback));
    }

    internal static int NextId()
    {
        return ++_lastId;
    }

    internal static void Update(float deltaTime)
    {
        foreach (LTDescr tween in Tweens.ToArray())
        {
            if (!Tweens.Contains(tween))
                continue;

            // A tween whose object is gone is dropped without its callbacks.
            if (tween.HasTarget && tween.Target == null)
            {
                Tweens.Remove(tween);
                continue;
            }

            if (tween.Advance(deltaTime))
            {
                Tweens.Remove(tween);
                tween.Complete();
            }
        }
    }

    private static void Cancel(LTDescr tween, bool callOnComplete)
    {
        Tweens.Remove(tween);
        if (callOnComplete)
            tween.Complete();
    }

    private static LTDescr AddFromStart(GameObject gameObject, float time, Func<Action<float>> start)
    {
        var tween = new LTDescr(gameObject, time, null);
        tween.Starter = start;
        return Add(tween);
    }

    private static LTDescr Add(LTDescr tween)
    {
        if (_runner == null)
        {
            var host = new GameObject("~LeanTween");
            Object.DontDestroyOnLoad(host);
            _runner = host.AddComponent<LeanTweenRunner>();
        }

        Tweens.Add(tween);
        return tween;
    }

    private static float Lerp(float from, float to, float ratio)
    {
        return from + (to - from) * ratio;
    }

    private static Vector2 Lerp(Vector2 from, Vector2 to, float ratio)
    {
        return new Vector2(Lerp(from.x, to.x, ratio), Lerp(from.y, to.y, ratio));
    }

    private static Vector3 Lerp(Vector3 from, Vector3 to, float ratio)
    {
        return new Vector3(Lerp(from.x, to.x, ratio), Lerp(from.y, to.y, ratio), Lerp(from.z, to.z, ratio));
    }

    private static Color Lerp(Color from, Color to, float ratio)
    {
        return new Color(Lerp(from.r, to.r, ratio), Lerp(from.g, to.g, ratio), Lerp(from.b, to.b, ratio), Lerp(from.a, to.a, ratio));
    }

    /// <summary>
    /// Gives each curve an equal share of the ratio, whatever its length. With two curves, a ratio
    /// of 0.75 gives scaled 1.5, curve 1 and t 0.5 on the second curve. LeanTween's LTBezierPath
    /// instead shares the ratio out by curve length.
    /// </summary>
    private static Vector3 BezierPoint(Vector3[] points, float ratio)
    {
        int curves = points.Length / 4;
        float scaled = Math.Clamp(ratio, 0f, 1f) * curves;
        int curve = Math.Min((int)scaled, curves - 1);
        float t = scaled - curve;
        Vector3 p0 = points[curve * 4];
        Vector3 p1 = points[curve * 4 + 2];
        Vector3 p2 = points[curve * 4 + 1];
        Vector3 p3 = points[curve * 4 + 3];
        float u = 1f - t;
        float w0 = u * u * u, w1 = 3f * u * u * t, w2 = 3f * u * t * t, w3 = t * t * t;
        return new Vector3(
            w0 * p0.x + w1 * p1.x + w2 * p2.x + w3 * p3.x,
            w0 * p0.y + w1 * p1.y + w2 * p2.y + w3 * p3.y,
            w0 * p0.z + w1 * p1.z + w2 * p2.z + w3 * p3.z);
    }
}

// Hidden component whose Update advances the tweens.
internal class LeanTweenRunner : MonoBehaviour
{
    private void Update()
    {
        LeanTween.Update(Time.deltaTime);
    }
}

public class LTBezierPath
{
    public Vector3[] pts;

    public LTBezierPath(Vector3[] pts)
    {
        this.pts = pts;
    }
}

public class LTSeq
{
    private float _totalDelay;

    internal LTSeq(int id)
    {
        this.id = id;
    }

    public int id { get; }

    public LTSeq append(float delay)
    {
        _totalDelay += delay;
        return this;
    }

    public LTSeq append(Action callback)
    {
        return append(LeanTween.DelayedCall(callback));
    }

    public LTSeq append(LTDescr tween)
    {
        tween.SequenceId = id;
        tween.setDelay(_totalDelay);
        _totalDelay += tween.Duration;
        return this;
    }
}

public class LTDescr
{
    private readonly Action<float> _onRatio;
    private Action<float> _apply;
    private LeanTweenType _ease = LeanTweenType.linear;
    private Action _onComplete;
    private Action<object> _onCompleteObject;
    private Action<float, float> _onUpdateRatio;
    private float _delay;
    private float _passed;
    private bool _started;

    internal LTDescr(GameObject target, float time, Action<float> onRatio)
    {
        id = LeanTween.NextId();
        Target = target;
        HasTarget = target != null;
        Duration = time;
        _onRatio = onRatio;
    }

    public int id { get; }
    public int uniqueId => id;

    internal GameObject Target { get; }
    internal bool HasTarget { get; }
    internal float Duration { get; }
    internal int SequenceId { get; set; }
    internal Func<Action<float>> Starter { get; set; }

    public LTDescr setEase(LeanTweenType easeType)
    {
        _ease = easeType;
        return this;
    }

    public LTDescr setEaseInQuart()
    {
        return setEase(LeanTweenType.easeInQuart);
    }

    public LTDescr setDelay(float delay)
    {
        _delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        _onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete)
    {
        _onCompleteObject = onComplete;
        return this;
    }

    // Called each frame with the current value and the share of the time passed.
    public LTDescr setOnUpdateRatio(Action<float, float> onUpdate)
    {
        _onUpdateRatio = onUpdate;
        return this;
    }

    // Returns true once the tween has reached its end.
    internal bool Advance(float deltaTime)
    {
        if (_delay > 0f)
        {
            _delay -= deltaTime;
            if (_delay > 0f)
                return false;
            deltaTime = -_delay;
            _delay = 0f;
        }

        if (!_started)
        {
            _started = true;
            _apply = Starter != null ? Starter() : _onRatio;
        }

        _passed += deltaTime;
        float ratio = Duration > 0f ? Math.Clamp(_passed / Duration, 0f, 1f) : 1f;
        float eased = LeanTweenEasing.Evaluate(_ease, ratio);
        _apply(eased);
        _onUpdateRatio?.Invoke(eased, ratio);
        return ratio >= 1f;
    }

    internal void Complete()
    {
        _onComplete?.Invoke();
        // Always receives null in this stub, which has no setOnCompleteParam. LeanTween passes the
        // parameter set through that method.
        _onCompleteObject?.Invoke(null);
    }
}

internal static class LeanTweenEasing
{
    public static float Evaluate(LeanTweenType type, float t)
    {
        switch (type)
        {
            case LeanTweenType.easeInQuad:
                return t * t;
            case LeanTweenType.easeInCubic:
                return t * t * t;
            case LeanTweenType.easeInOutCubic:
                return t < 0.5f ? 4f * t * t * t : 1f - MathF.Pow(-2f * t + 2f, 3f) / 2f;
            case LeanTweenType.easeInQuart:
                return t * t * t * t;
            case LeanTweenType.easeOutQuint:
                return 1f - MathF.Pow(1f - t, 5f);
            case LeanTweenType.easeInSine:
                return 1f - MathF.Cos(t * MathF.PI / 2f);
            case LeanTweenType.easeOutCirc:
                return MathF.Sqrt(1f - (t - 1f) * (t - 1f));
            case LeanTweenType.easeOutBounce:
                return BounceOut(t);
            default:
                return t;
        }
    }

    private static float BounceOut(float t)
    {
        const float n = 7.5625f;
        const float d = 2.75f;
        if (t < 1f / d)
            return n * t * t;
        if (t < 2f / d)
        {
            t -= 1.5f / d;
            return n * t * t + 0.75f;
        }

        if (t < 2.5f / d)
        {
            t -= 2.25f / d;
            return n * t * t + 0.9375f;
        }

        t -= 2.625f / d;
        return n * t * t + 0.984375f;
    }
}

// The GameObject shortcuts of LeanTween.
public static class LeanTweenExt
{
    public static LTDescr LeanAlpha(this GameObject gameObject, float to, float time) => LeanTween.alpha(gameObject, to, time);
}
