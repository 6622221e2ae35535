/*
 * On Start, fits the particle shapes under this object to the hit collider of the nearest parent
 * that provides a hit detector, and scales their emission to the new area. Each
 * ParticleSystemBoundData in the children, this one included, uses its own scale and pivot.
 */
using Assets.CodeBase.Common.Extensions;
using CodeBase.View.Abstract;
using CodeBase.View.Components;
using CodeBase.View.Components.VisualFx;
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    public class ParticleSystemBoundByHitCollider : ParticleSystemBoundData
    {
        void Start()
        {
            Collider2D collider = GetComponentInParent<IHitDetectorProvider>()?.GetHitDetector()?.Hitbox;

            // When there is no provider, no detector or no hitbox, the particle systems stay as
            // authored.
            if (collider == null)
            {
                return;
            }

            AdjustPsToColliderSize(collider);
        }

        private void AdjustPsToColliderSize(Collider2D col2D)
        {
            var shapeBound = new ParticleSystemShapeBound(true);

            foreach (ParticleSystemBoundData child in GetComponentsInChildren<ParticleSystemBoundData>())
            {
                shapeBound.Adjust(
                    child.ParticleSystem,
                    col2D,
                    child.BoundScale,
                    child.BoundPivot
                );
            }
        }
    }
}
