/*
 * Fits a particle system's shape to the bounds of a 2D collider. The shape is placed at a pivot
 * inside the bounds, sized to the bounds times a scale, and turned against the system's rotation.
 * Its emission rate can also be scaled by the change in shape area.
 */
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class ParticleSystemShapeBound
    {
        private readonly bool _adjustEmission;
        /// <summary>
        /// A pivot of (0.5, 0.5) means the center of the bounds.
        /// </summary>
        private static readonly Vector3 Center = new(0.5f, 0.5f, 0);

        public ParticleSystemShapeBound(bool adjustEmission = true)
        {
            _adjustEmission = adjustEmission;
        }

        public void Adjust(
            ParticleSystem particleSystem,
            Collider2D collider2D,
            Vector2 finalScale,
            Vector2 pivot
            )
        {
            // ShapeModule is a struct proxy, so writes through this copy reach the system; the old
            // scale is read before AdjustShape changes it.
            var editableShape = particleSystem.shape;
            Vector3 initialShapeScale = editableShape.scale;

            AdjustShape(collider2D, particleSystem.transform, editableShape, finalScale, pivot);

            if (_adjustEmission)
            {
                AdjustEmission(editableShape, initialShapeScale, particleSystem.emission);
            }
        }

        private void AdjustShape(
            Collider2D collider2D,
            Transform transform,
            ParticleSystem.ShapeModule editableShape,
            Vector2 finalScale,
            Vector2 pivot)
        {
            Bounds bounds = collider2D.bounds;
            Vector3 offsetToPivot = bounds.size;
            // Size times (pivot minus center): for bounds of 2×4 and a pivot of (0, 1) the offset
            // is (−1, 2), which is the top-left corner.
            offsetToPivot.Scale(pivot.AddZ() - Center);
            Vector3 actualPivot = bounds.center + offsetToPivot;
            
            Vector2 scale = transform.lossyScale.XY();
            Matrix4x4 boundLocalSpace = transform.worldToLocalMatrix;
            // Turns the world pivot into the particle system's local space, then multiplies it by
            // the lossy scale.
            Vector2 pivotOffset = boundLocalSpace.MultiplyPoint(actualPivot);
            pivotOffset *= scale; 
            
            editableShape.position = pivotOffset.AddZ();
            // The size comes from world bounds: with bounds of 2×4 and finalScale (1, 0.5) the
            // shape scale is (2, 2).
            editableShape.scale = collider2D.bounds.size.XY() * finalScale;

            float eulerZ = transform.rotation.eulerAngles.z;
            // Negating the z rotation cancels the system's own rotation, which keeps the shape
            // aligned with the axis-aligned bounds.
            editableShape.rotation = new Vector3(0, 0, -eulerZ);
        }

        private void AdjustEmission(
            ParticleSystem.ShapeModule editableShape,
            Vector2 initialShapeScale,
            ParticleSystem.EmissionModule editableEmission)
        {
            // Only the constant rate is read, and a constant curve is written back: a 1×1 shape at
            // 10 per second that is resized to 2×4 emits 80 per second.
            float initialArea = initialShapeScale.x * initialShapeScale.y;
            float shapeArea = editableShape.scale.x * editableShape.scale.y;
            editableEmission.rateOverTime = new ParticleSystem.MinMaxCurve(
                editableEmission.rateOverTime.constant * shapeArea / initialArea);
        }
    }
}
