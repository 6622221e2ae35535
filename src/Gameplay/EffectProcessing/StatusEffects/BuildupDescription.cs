using System.Collections.Generic;

namespace Gameplay.EffectProcessing.StatusEffects
{
    /// <summary>
    /// Buildup part of an effect description: the status fills up to Max by Tick, starting from
    /// InitialBuildup, and applies FullBuildupEffects once full.
    /// </summary>
    [System.Serializable]
    public class BuildupDescription
    {
        public float Max;
        public float Tick;
        public float InitialBuildup;
        public List<EffectParams> FullBuildupEffects;

        public BuildupDescription()
        {
        }

        public BuildupDescription(float max, float tick, List<EffectParams> fullBuildupEffects)
        {
            Max = max;
            Tick = tick;
            FullBuildupEffects = fullBuildupEffects;
        }
    }
}
