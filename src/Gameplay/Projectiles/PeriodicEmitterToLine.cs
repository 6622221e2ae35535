/*
 * On each scheduled run, takes a throwable from a pool, puts it at the emitter's position and
 * throws it at a random point on a segment. The segment's ends are given in the emitter's local
 * space. Scale, speed and easing come from the configured values. The pool is created in OnAwake
 * from Prefab, parented to this transform.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase;
using CodeBase.Gameplay.Projectiles.Views;
using UnityEngine;

namespace Gameplay.Projectiles
{
    public class PeriodicEmitterToLine : PeriodicScheduler
    {
        public ThrowableObject Prefab;
        public Vector2 TargetStart;
        public Vector2 TargetEnd;
        public Common.FloatValue TargetScale = new(1.2f);
        public Common.FloatValue Speed = new(1f);
        public LeanTweenType EaseType = LeanTweenType.linear;
        
        private ComponentPool<ThrowableObject> _objectPool;

        protected override void OnAwake()
        {
            base.OnAwake();
            _objectPool = new ComponentPool<ThrowableObject>(transform, Prefab, 5);
        }

        protected override void Run()
        {
            // Random.Range(0, 1f) picks where on the segment to aim; for example, 0.5 aims at the
            // midpoint. Both ends are converted to world space first.
            var targetPos = Vector2.Lerp(ToWorld(TargetStart), ToWorld(TargetEnd), Random.Range(0, 1f))
                .AddZ(0);
            var bullet = _objectPool.Get();
            bullet.transform.position = transform.position;
            bullet.Throw(targetPos, TargetScale.Value() * Vector2.one, Speed.Value(), EaseType);
        }

        /// <summary>
        /// Uses the full local-to-world matrix, so the target line follows the emitter's position,
        /// rotation and scale.
        /// </summary>
        private Vector3 ToWorld(Vector2 pos) => transform.localToWorldMatrix.MultiplyPoint(pos);

        public void OnDrawGizmosSelected()
        {
            Gizmos.DrawLine(ToWorld(TargetStart), ToWorld(TargetEnd));
        }
    }
}
