/*
 * Moves the object around a target on a circle in the XY plane, starting only after a delay.
 * OnStart launches a coroutine that waits startDelay seconds and then sets the flag that Update
 * checks, so Update does nothing until then. Each frame the angle grows by 2π/fullCircleTime
 * radians per second. The position becomes the last known target XY plus radius times the cosine
 * and sine of the angle, and the object keeps its own z.
 */
using System.Collections;
using Assets.CodeBase.View.Controllers;
using UnityEngine;

namespace Assets.CodeBase.View.Components.ObjectMovement
{
    public class Orbit : ControllerBase
    {
        public Transform target;
        private Transform cachedTransform;
        public float angle;
        public float fullCircleTime = 5.0f;
        public float radius = 5.0f;
        public float startDelay;
        
        float targetX;
        float targetY;
        bool shouldOrbit;

        protected override void OnStart()
        {
            // The coroutine runs right away only up to its first yield, so the flag is set at
            // least a frame later, after cachedTransform below has been assigned.
            StartCoroutine(DelayStart());
            cachedTransform = transform;
        }

        public override void Update()
        {
            if(!shouldOrbit)
                return;
            
            // With no target, or after it is destroyed, the last recorded target XY is kept, and
            // that is the origin if no target was ever seen.
            if (target)
            {
                targetX = target.position.x;
                targetY = target.position.y;
            }

            // Example: fullCircleTime 5 gives about 1.257 rad/s, which is one full turn every five
            // seconds.
            float speed = 2 * Mathf.PI / fullCircleTime;
            angle += speed * Time.deltaTime;

            var offsetX = Mathf.Cos(angle) * radius;
            var offsetY = Mathf.Sin(angle) * radius;

            var posX = offsetX + targetX;
            var posY = offsetY + targetY;
            cachedTransform.position = new Vector3(posX, posY, cachedTransform.position.z);
        }

        IEnumerator DelayStart()
        {
            yield return new WaitForSeconds(startDelay);
            shouldOrbit = true;
        }
    }
}
