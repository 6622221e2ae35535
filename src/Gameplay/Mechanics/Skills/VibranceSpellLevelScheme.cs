/*
 * Serializable per-level spell settings: overheat ceiling and step, two effect type ids, cooldown
 * and metadata. The FormerlySerializedAs attributes load values that were saved under the earlier
 * field names.
 */
using System;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.Mechanics.Skills
{
    [Serializable]
    public class VibranceSpellLevelScheme
    {
        public float OverheatMax = 10f;
        public float OverheatStep = 1f;
    
        [FormerlySerializedAs("MainEffectTypeId")]
        public EffectTypeId EnchantEffectTypeId;
        [FormerlySerializedAs("InstantOverheatEffectTypeId")]
        public EffectTypeId VibranceEffectTypeId;
        public float Cooldown;
        public CodeBase.Gameplay.Mechanics.Skills.Metadata.SpellMetadata Metadata;
    }
}
