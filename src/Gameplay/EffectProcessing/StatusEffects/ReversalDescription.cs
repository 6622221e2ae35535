using System.Collections.Generic;

namespace Gameplay.EffectProcessing.StatusEffects
{
    /// <summary>
    /// Reversal part of an effect description: the effects applied when the status is reverted,
    /// and whether the status stays afterwards.
    /// </summary>
    [System.Serializable]
    public class ReversalDescription
    {
        public List<EffectParams> Effects;
        public bool StatusStays;

        public ReversalDescription(List<EffectParams> effects)
        {
            Effects = effects;
        }
    }
}
