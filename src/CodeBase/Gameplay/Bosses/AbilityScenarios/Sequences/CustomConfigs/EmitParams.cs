/*
 * Pairs a list of effects with an interval. EmitEffects.SwitchOn copies both into its own
 * settings.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs
{
    public class EmitParams
    {
        public List<EffectDescription> EffectsToEmit;
        public float Interval;
    }
}
