/*
 * Writes ramp parameters into a given material through cached shader property IDs: a from offset,
 * a to offset and a blend factor.
 */
using UnityEngine;

namespace CodeBase.View.Fx
{
    public class MaterialWithRamp
    {
        static readonly int RampFrom = Shader.PropertyToID("_RampFrom");
        static readonly int RampTo = Shader.PropertyToID("_RampTo");
        static readonly int RampLerp = Shader.PropertyToID("_RampLerp");

        /// <summary>
        /// Setting the from offset also resets _RampLerp to 0, so every new transition starts with
        /// the blend at zero.
        /// </summary>
        protected void SetRampOffset(float offsetFrom, Material material)
        {
            material.SetFloat(RampFrom, offsetFrom);
            SetRampLerp(0, material);
        }

        /// <summary>
        /// The from offset is written first, since that call also zeroes the blend; the to offset
        /// follows.
        /// </summary>
        public void SetRampOffsets(float offsetFrom, float offsetTo, Material material)
        {
            SetRampOffset(offsetFrom, material);
            material.SetFloat(RampTo, offsetTo);
        }

        public void SetRampOffsetTo(float offsetTo, Material material)
        {
            material.SetFloat(RampTo, offsetTo);
        }

        public void SetRampLerp(float lerp, Material material)
        {
            material.SetFloat(RampLerp, lerp);
        }
    }
}
