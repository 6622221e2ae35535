/*
 * Resolves which affectable an effect should hit from its targeting mode. It returns either a lazy
 * sequence for a game entity or a single target chosen between a triggered effect and the effect
 * that started it.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Mechanics;
using Mechanics;
using Assets.CodeBase.StaticData.EntityIds;

namespace Gameplay.EffectProcessing
{
    public static class SelectTargets
    {
        /// <summary>
        /// Runs lazily as an iterator; ally modes and any unlisted mode yield nothing, so callers
        /// get an empty sequence.
        /// </summary>
        public static IEnumerable<IAffectable> For(EffectTargeting targeting, GameEntity initiator)
        {
            switch (targeting)
            {
                case EffectTargeting.InitiatorTarget:
                    yield return initiator.Target;
                    break;
                case EffectTargeting.Producer:
                    yield return initiator.Producer;
                    break;
                case EffectTargeting.TargetAllies:
                    break;
                case EffectTargeting.Allies:
                    break;
            }
        }

        public static IAffectable ForSingle(EffectEntity triggered, EffectEntity initiator)
        {
            // An effect without a targeting component is treated as Nothing, which falls through
            // to the default branch and hits the initiator's target.
            var target = !triggered.hasTargeting ? EffectTargeting.Nothing : triggered.Targeting;
            switch (target)
            {
                // Without a set target, the shared EmptyTarget instance is returned rather than
                // null.
                case EffectTargeting.SetsExternally:
                    if (!triggered.hasTarget)
                        return EmptyTarget.Instance;
                    return triggered.Target;
                case EffectTargeting.InitiatorTarget:
                    return initiator.Target;
                case EffectTargeting.Producer:
                    return triggered.Producer;
                case EffectTargeting.InitiatorProducer:
                    return initiator.Producer;
                case EffectTargeting.Allies:
                default:
                    return initiator.Target;
            }
        }
    }
}
