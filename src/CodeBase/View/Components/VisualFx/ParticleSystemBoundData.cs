/*
 * Holds per-system settings for fitting a particle shape to a collider: a scale applied to the
 * bounds size, and a pivot inside the bounds.
 */
using UnityEngine;

namespace CodeBase.View.Components.VisualFx
{
    [RequireComponent(typeof(ParticleSystem))]
    public class ParticleSystemBoundData : MonoBehaviour
    {
        public ParticleSystem ParticleSystem;
        public Vector2 BoundScale = new(1, 1);
        public Vector2 BoundPivot = new(0.5f, 0.5f);

        private void Reset()
        {
            // Reset runs in the editor when the component is added, and fills in the sibling
            // ParticleSystem.
            ParticleSystem = GetComponent<ParticleSystem>();
        }
    }
}
