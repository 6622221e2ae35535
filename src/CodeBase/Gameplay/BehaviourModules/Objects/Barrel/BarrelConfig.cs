/*
 * Holds tunable barrel data as an asset. It stores a chance and weighted spells for negative
 * effects on hit, a pay-off chance and gold value, and a chance and weighted spells for a final
 * positive effect.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.ApplyEffects;
using Common;
using Gameplay.EffectProcessing;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects
{
    [CreateAssetMenu(menuName = "Greedventory/Barrel Config", fileName = "barrelConfig")]
    public class BarrelConfig : SerializedScriptableObject
    {
        public float NegativeSpellOnHitChance = 0.15f;
        public List<BarrelSpell> NegativeSpells;
        
        [Space(10)]
        public float PayOffChance = 0.15f;
        public FloatValue PayOffGold;
        [Space(10)]
        public float FinalPositiveEffectChance = 0.5f;
        public List<BarrelSpell> PositiveSpells;
    }

    [System.Serializable]
    public class BarrelSpell
    {
        public float Weight;
        public List<EffectDescription> Effects;
    }
}
