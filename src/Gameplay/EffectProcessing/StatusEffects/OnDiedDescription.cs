using System.Collections.Generic;

namespace Gameplay.EffectProcessing.StatusEffects
{
    /// <summary>
    /// On-death part of an effect description: the effects applied when the target dies.
    /// </summary>
    [System.Serializable]
    public class OnDiedDescription
    {
        public List<EffectParams> OnDiedEffects;
    }
}
