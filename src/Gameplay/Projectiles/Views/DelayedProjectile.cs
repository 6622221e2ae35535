/*
 * Projectile whose two launch methods wait LaunchDelay before calling the base launch with the
 * same arguments. The lambdas capture those arguments, and each call returns before the launch
 * begins.
 */
using System;
using UnityEngine;

namespace Gameplay.Projectiles.Views
{
    public class DelayedProjectile : Projectile
    {
        public float LaunchDelay;

        public override void LaunchLinearly(
            Vector2 from,
            Vector2 to,
            float speed,
            float angularVelocity = 0,
            Action<Vector3, Collider2D> onReached = null)
        {
            // The delay runs as a coroutine tied to this component, then calls the base launch.
            Common.Delay.WithCoroutineFor(LaunchDelay, this, () => base.LaunchLinearly(from, to, speed, angularVelocity, onReached));
        }

        public override void ArcThrow(Vector2 force, Action<Vector3, Collider2D> onReached = null, float torque = 50)
        {
            Common.Delay.WithCoroutineFor(LaunchDelay, this, () => base.ArcThrow(force, onReached, torque));
        }
    }
}
