/*
 * A serializable bundle of attack damage and two effect lists, filled in the inspector and read by
 * attack modules such as CustomAttacks.
 */
using System;
using System.Collections.Generic;
using Gameplay.EffectProcessing;

namespace CodeBase.Gameplay.BehaviourModules.Common
{
    [Serializable]
    public class AttackSettings
    {
        public float Damage;
        public List<EffectDescription> Effects = new();
        public List<EffectDescription> GuaranteedEffects = new();
    }
}
