/*
 * Immutable pair of effect ids recording that one effect was handled together with another, or
 * alone when both ids are the same. Instances come from the From factories or the int extensions.
 * They can be compared by ordered equality or by the unordered Together check, and hashed for use
 * in sets.
 */
using System.Collections.Generic;

namespace Gameplay.EffectProcessing
{
    public class ProcessedEffect
    {
        public readonly int EffectId;
        public readonly int WithEffectId;

        private ProcessedEffect(int effectId, int withEffectId)
        {
            EffectId = effectId;
            WithEffectId = withEffectId;
        }

        public static ProcessedEffect From(int starterEffectId, int triggeredEffectId)
        {
            return new(starterEffectId, triggeredEffectId);
        }

        /// <summary>
        /// A solo effect is stored as a pair with itself, e.g. From(7) gives "7 with 7".
        /// </summary>
        public static ProcessedEffect From(int effectId)
        {
            return new(effectId, effectId);
        }
        
        /// <summary>
        /// Order-insensitive match: a pair (3, 5) answers true for both (3, 5) and (5, 3), unlike
        /// Equals, which needs the same order.
        /// </summary>
        public bool Together(int effectId, int withId)
        {
            return EffectId == effectId && WithEffectId == withId
                || EffectId == withId && WithEffectId == effectId;
        }

        public override string ToString()
        {
            return $"{EffectId} with {WithEffectId}";
        }

        public bool Equals(ProcessedEffect other)
        {
            if (other == null)
                return false;

            return EffectId == other.EffectId && WithEffectId == other.WithEffectId;
        }

        public override bool Equals(object obj)
        {
            if (obj is ProcessedEffect asProcessedEffect)
                return Equals(asProcessedEffect);
            
            return false;
        }

        public override int GetHashCode()
        {
            // Symmetric in the two ids, so swapped pairs share a hash; e.g. (1, 2) gives 13 *
            // (263^1 = 262) * (263^2 = 261) = 888966, and (2, 1) gives the same.
            return 13 * (263 ^ EffectId) * (263 ^ WithEffectId);
        }
    }

    public static class ProcessedEffectExtensions
    {
        public static ProcessedEffect AsProcessed(this int effectId)
        {
            return ProcessedEffect.From(effectId);
        }
        
        public static ProcessedEffect AsProcessed(this int effectId, int with)
        {
            return ProcessedEffect.From(effectId, with);
        }

        public static IEnumerable<ProcessedEffect> AsList(this ProcessedEffect processedEffect)
        {
            return new List<ProcessedEffect> {processedEffect};
        }
    }
}
