/*
 * Moves this object each frame to the average x and y of a set of transforms, while keeping its
 * own z.
 */
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace CodeBase.View.Components
{
    public class FollowPointsCenter : ControllerBase
    {
        public Transform[] Points;

        public void LateUpdate()
        {
            Vector3 center = Center();

            // Skips the write when the center has not moved, so the transform is not touched on
            // still frames.
            if ((center - transform.position).sqrMagnitude < float.Epsilon)
            {
                return;
            }

            transform.position = center;
        }

        private Vector3 Center()
        {
            Vector3 totalPosition = Vector3.zero;

            foreach (Transform point in Points)
            {
                totalPosition += point.position;
            }

            // Points must hold at least one element; for points at (0,0) and (4,2) the center is
            // (2,1).
            totalPosition.x /= Points.Length;
            totalPosition.y /= Points.Length;
            totalPosition.z = transform.position.z;

            return totalPosition;
        }
    }
}
