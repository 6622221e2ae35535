/*
 * Serializable pair of a status value threshold and the penalty factor used for values at or below
 * it.
 */
using System;

namespace CodeBase.Gameplay.EffectProcessing.Common
{
    [Serializable]
    public class StatusPenalty
    {
        public float ValueThreshold;
        public float Penalty;
        
        public StatusPenalty(float valueThreshold, float penalty)
        {
            ValueThreshold = valueThreshold;
            Penalty = penalty;
        }

        public StatusPenalty()
        {
        }
    }
}
