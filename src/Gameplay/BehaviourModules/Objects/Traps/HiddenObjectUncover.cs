/*
 * Each frame, reveals each listed hidden object whose hitbox vertices all lie within Radius of
 * this transform and hides the others. Inactive or disabled objects are always sent to Deactivate.
 * Activate and Deactivate return early when the state is unchanged, so calling them every frame
 * acts only on transitions.
 */
using Assets.CodeBase.Common.Animations;
using UnityEngine;
using System.Collections.Generic;

namespace Gameplay.BehaviourModules.Objects.Traps
{
    public class HiddenObjectUncover : Assets.CodeBase.View.Controllers.ControllerBase
    {
        public float Radius = 1f;
        public List<HiddenObject> HiddenObjects = new List<HiddenObject>();

        public override void Update()
        {
            base.Update();

            foreach (var value in HiddenObjects)
            {
                if (value.isActiveAndEnabled && InsideCircle(value.Monster.HitboxVertices, value.transform))
                {
                    value.Activate();
                    continue;
                }

                value.Deactivate();
            }
        }

        bool InsideCircle(Vector2[] points, Transform objectTransform)
        {
            var center = (Vector2)transform.position;
            var position = (Vector2)objectTransform.position;
            var scale = (Vector2)objectTransform.lossyScale;

            foreach (var point in points)
            {
                // Each vertex is scaled by the object's lossy scale and offset by its position,
                // with no rotation applied. For example, position (2,0), vertex (0.5,0) and scale
                // (2,1) give (3,0), which is 3 from a centre at the origin, so a Radius of 2
                // fails. An empty vertex array returns true.
                if ((position + point * scale - center).magnitude > Radius)
                {
                    return false;
                }
            }

            return true;
        }

        void OnDrawGizmosSelected()
        {
            Gizmos.color = new Color(0.7f, 0.8f, 0.1f, 1f);
            Gizmos.DrawWireSphere(transform.position, Radius);
        }
    }
}
