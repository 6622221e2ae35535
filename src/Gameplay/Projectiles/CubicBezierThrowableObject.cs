/*
 * Moves this object along a cubic Bézier curve from where it stands to a target point while
 * scaling it from its Awake scale toward a target scale. Throw fixes the start, end and two
 * control points and then starts a LeanTween value tween of t from 0 to 1. Each tween step reports
 * t through OnProgress, places the object on the curve, turns it toward a point further along, and
 * interpolates the scale. When the tween completes, the game object is deactivated. Awake must run
 * before Throw, because the target scale is built from the initial scale.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.Projectiles.Views;
using CodeBase.View.Components.VisualFx.MaterialFX;
using UnityEngine;

namespace Gameplay.Projectiles
{
    public class CubicBezierThrowableObject : ThrowableObject, IProgress
    {
        /// <summary>
        /// Weight of the first control point toward the corner point: 0 leaves it at the start, and
        /// 1 puts it on the corner, which bends the path more.
        /// </summary>
        public Common.FloatValue CurvePowerStart = new(1f);
        public Common.FloatValue CurvePowerEnd = new(1f);
        private Vector3 _controlStart;
        private Vector3 _controlEnd;
        private Vector3 _start;
        private Vector3 _end;
        private Vector3 _initialScale;
        private Vector3 _targetScale;

        public Action<float> OnProgress { get; set; }

        private void Awake()
        {
            _initialScale = transform.localScale;
        }

        public override void Throw(Vector2 target, Vector2 targetScale, float speed,
            LeanTweenType ease = LeanTweenType.linear)
        {
            _start = transform.position;
            _targetScale = new Vector3(_initialScale.x * targetScale.x, _initialScale.y * targetScale.y, 1f);
            // Duration uses the straight-line distance, not the curve length; for example, a
            // distance of 4 at speed 2 gives 2 seconds.
            var time = (target - _start.XY()).magnitude / speed;
            _end = target.AddZ(_start.z);
            // Corner point at the target's x and the start's height; both control points are
            // pulled toward it.
            var control = new Vector3(target.x, _start.y, _start.z);
            _controlEnd = Vector3.Lerp(_end, control, CurvePowerEnd.Value());
            _controlStart = Vector3.Lerp(_start, control, CurvePowerStart.Value());
            LeanTween.value(gameObject, AnimateStep, 0f, 1f, time).setEase(ease).setOnComplete(OnComplete);
        }

        private void AnimateStep(float t)
        {
            OnProgress?.Invoke(t);
            transform.position = CubicBezier(t);
            // Looks 0.1 ahead on the curve; above 0.9 the look-ahead would pass t = 1, so the last
            // heading is kept.
            if (t <= 0.9f)
            {
                var nextPoint = CubicBezier(t + .1f);
                this.LookAt(nextPoint);
            }

            transform.localScale = Vector3.Lerp(_initialScale, _targetScale, t);
        }

        private Vector3 CubicBezier(float t)
        {
            return (1 - t) * (1 - t) * (1 - t) * _start +
                   _controlStart * (t * (3 * (1 - t) * (1 - t))) +
                   _controlEnd * (3 * (1 - t) * t * t) +
                   _end * (t * t * t);
        }

        private void OnComplete()
        {
            this.DeactivateGameObject();
        }
    }
}
