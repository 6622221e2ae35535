/*
 * Pairs an effect with flags saying whether it applies on fast attacks, strong attacks, or both.
 */
using System;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.EffectProcessing
{
    [Serializable]
    public class OnAttackEffectDescription
    {
        public EffectDescription EffectDescription;
        public bool AppliesOnFast;
        public bool AppliesOnStrong;
    }
}
