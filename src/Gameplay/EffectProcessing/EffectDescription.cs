/*
 * Serializable bundle that pairs an effect's parameters with optional reversal, buildup and
 * on-death descriptions, plus shorthand factories that fill only the effect part. Each FromId
 * overload builds a fresh EffectParams with the given id and just the extra values it takes.
 * Reversal, Buildup and OnDied stay null, and every other number stays zero.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing.StatusEffects;
using Assets.CodeBase.StaticData.EntityIds;
using Object = UnityEngine.Object;

namespace Gameplay.EffectProcessing
{
    [System.Serializable]
    public class EffectDescription
    {
        public EffectParams Effect;
        public ReversalDescription Reversal;
        public BuildupDescription Buildup;
        public OnDiedDescription OnDied;

        public static EffectDescription FromId(EffectTypeId effectTypeId)
        {
            return new EffectDescription
            {
                Effect = new EffectParams
                {
                    EffectTypeId = effectTypeId
                }
            };
        }

        public static EffectDescription FromId(EffectTypeId effectTypeId, float duration)
        {
            return new EffectDescription
            {
                Effect = new EffectParams
                {
                    EffectTypeId = effectTypeId,
                    Duration = duration
                }
            };
        }

        public static EffectDescription FromId(EffectTypeId effectTypeId, float duration, float period)
        {
            return new EffectDescription
            {
                Effect = new EffectParams
                {
                    EffectTypeId = effectTypeId,
                    Duration = duration,
                    Period = period
                }
            };
        }

        /// <summary>
        /// Arguments come in the order duration, period, value, which is not the order the fields
        /// are filled in; e.g. FromId(id, 5f, 1f, 10f) gives Duration 5, Period 1 and Value 10.
        /// </summary>
        public static EffectDescription FromId(EffectTypeId effectTypeId, float duration, float period, float value)
        {
            return new EffectDescription
            {
                Effect = new EffectParams
                {
                    EffectTypeId = effectTypeId,
                    Value = value,
                    Duration = duration,
                    Period = period
                }
            };
        }

        /// <summary>
        /// Wraps a single id-only description in a new list, for places that take a collection of
        /// descriptions.
        /// </summary>
        public static List<EffectDescription> FromIdAsList(EffectTypeId effectTypeId)
        {
            return new List<EffectDescription>
            {
                FromId(effectTypeId)
            };
        }

        public override string ToString()
        {
            // A description with no Effect prints "No effect" instead of throwing.
            return Effect?.EffectTypeId.ToString() ?? "No effect";
        }
    }
}
