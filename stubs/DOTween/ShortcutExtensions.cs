// Working replacement of DOTween (written from the calls in src/): the Transform shortcuts, paths and the animation component.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
    public enum PathType
    {
        CubicBezier
    }

    public enum PathMode
    {
        Full3D
    }

    public static class ShortcutExtensions
    {
        // Turns to the euler angles the short way round on each axis.
        public static Tweener DORotate(this Transform target, Vector3 endValue, float duration)
        {
            return TweenManager.Add(new RotateTweener(target, endValue, duration)).SetTarget(target);
        }

        // Kills the transform's tweens where they stand; returns how many.
        public static int DOKill(this Transform target)
        {
            int count = 0;
            foreach (Tween tween in TweenManager.All())
            {
                if (Equals(tween.Target, target) && tween.Active)
                {
                    tween.Kill();
                    count++;
                }
            }

            return count;
        }

        // Moves along cubic Bezier segments from the current position; each segment is given as
        // waypoint, first control point, second control point.
        public static Tweener DOPath(this Transform target, Vector3[] path, float duration, PathType pathType,
            PathMode pathMode, int resolution, Color? gizmoColor = null)
        {
            // The pathMode and gizmoColor arguments are ignored in this stub. In DOTween,
            // gizmoColor only tints the path gizmo that is drawn while gizmos are shown.
            return TweenManager.Add(new PathTweener(target, path, duration, Math.Max(1, resolution))).SetTarget(target);
        }
    }

    // Plain stand-in: its tween settings are made in the editor, which is not here, so DORestart has nothing to play.
    public class DOTweenAnimation : MonoBehaviour
    {
        public void DORestart()
        {
        }
    }

    internal class RotateTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly Vector3 _end;
        private Vector3 _start;
        private Vector3 _change;

        public RotateTweener(Transform transform, Vector3 end, float duration)
        {
            _transform = transform;
            _end = end;
            Duration = duration;
        }

        protected override void Start()
        {
            _start = _transform.eulerAngles;
            _change = new Vector3(Shortest(_start.x, _end.x), Shortest(_start.y, _end.y), Shortest(_start.z, _end.z));
        }

        protected override void Apply(float ratio)
        {
            if (_transform == null)
                return;
            _transform.eulerAngles = _start + _change * ratio;
        }

        private static float Shortest(float from, float to)
        {
            return ((to - from) % 360f + 540f) % 360f - 180f;
        }
    }

    // Walks the curve at an even speed by sampling it into short straight pieces.
    internal class PathTweener : Tweener
    {
        private readonly Transform _transform;
        private readonly Vector3[] _path;
        private readonly int _resolution;
        private readonly List<Vector3> _points = new List<Vector3>();
        private readonly List<float> _distances = new List<float>();

        public PathTweener(Transform transform, Vector3[] path, float duration, int resolution)
        {
            _transform = transform;
            _path = path;
            _resolution = resolution;
            Duration = duration;
        }

        protected override void Start()
        {
            Vector3 previous = _transform.position;
            _points.Add(previous);
            _distances.Add(0f);
            for (int i = 0; i + 2 < _path.Length; i += 3)
            {
                Vector3 end = _path[i];
                Vector3 control1 = _path[i + 1];
                Vector3 control2 = _path[i + 2];
                Vector3 start = previous;
                for (int step = 1; step <= _resolution; step++)
                {
                    float t = (float)step / _resolution;
                    float u = 1f - t;
                    Vector3 point = start * (u * u * u) + control1 * (3f * u * u * t) + control2 * (3f * u * t * t) + end * (t * t * t);
                    _distances.Add(_distances[_distances.Count - 1] + (point - _points[_points.Count - 1]).magnitude);
                    _points.Add(point);
                }

                previous = end;
            }
        }

        protected override float Length()
        {
            return _distances[_distances.Count - 1];
        }

        protected override void Apply(float ratio)
        {
            if (_transform == null)
                return;

            float distance = ratio * Length();
            int index = _distances.BinarySearch(distance);
            if (index >= 0)
            {
                _transform.position = _points[index];
                return;
            }

            index = ~index;
            if (index >= _points.Count)
            {
                _transform.position = _points[_points.Count - 1];
                return;
            }

            float from = _distances[index - 1];
            float span = _distances[index] - from;
            float share = span > 0f ? (distance - from) / span : 0f;
            _transform.position = _points[index - 1] + (_points[index] - _points[index - 1]) * share;
        }
    }
}
