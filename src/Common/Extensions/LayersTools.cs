/*
 * Builds layer bitmasks by OR-ing one bit per named layer onto a starting mask. Mask starts from
 * zero.
 */
using UnityEngine;

namespace Common.Extensions
{
    public class LayersTools
    {
        public static int Mask(params string[] layersNames) => Combine(0, layersNames);

        public static int Combine(int mask, params string[] layersNames)
        {
            foreach (string layer in layersNames)
            {
                // Example: layers 8 and 9 set bits 256 and 512, giving 768.
                mask = mask | (1 << LayerMask.NameToLayer(layer));
            }

            return mask;
        }
    }
}
