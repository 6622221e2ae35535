/*
 * Computes the launch force that makes a body reach the target from the origin at a given
 * horizontal speed, under a gravity of 9.8.
 */
using UnityEngine;

namespace Gameplay.Projectiles
{
    public class ProjectileCalculation
    {
        public static Vector2 TossForce(Vector2 target, Vector2 origin, float horizontalSpeed)
        {
            var delta = target - origin;
            var time = Mathf.Abs(delta.x) / horizontalSpeed;
            // Solves dy = vy·t − 9.8·t²/2 for vy. For example, dx 4 at speed 2 gives t = 2, and
            // with dy 0 this gives vy = 9.8.
            var verticalSpeed = delta.y / time + 9.8f * time / 2;
            var force = new Vector2(horizontalSpeed * Mathf.Sign(delta.x), verticalSpeed) / Time.fixedDeltaTime;
            return force;
        }
    }
}
