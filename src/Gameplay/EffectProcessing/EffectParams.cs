/*
 * Serializable set of raw numbers and asset paths for one effect, keyed by its type id, with
 * factories that build an id-only instance or a one-element list of it. Fields not set by a
 * factory keep their defaults: zero, false or null.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.EntityIds;
using Mechanics;
using UnityEngine;
using UnityEngine.Serialization;

namespace Gameplay.EffectProcessing
{
    [System.Serializable]
    public class EffectParams
    {
        public EffectTypeId EffectTypeId;
        public bool ForceMakeAsStatus;
        
        public float Aoe;
        public float Value;
        public float Duration;
        public float Period;
        public float ValueAmplification;
        public float Absorption;
        public float SecondaryValue;

        /// <summary>
        /// Serialized data stored under the name DamageElement is loaded into Element as well.
        /// </summary>
        [FormerlySerializedAs("DamageElement")]
        public Element Element;

        public string FxPrefabPath;
        public string AffectionFxPrefabPath;

        public static EffectParams FromId(EffectTypeId effectTypeId)
        {
            return new()
            {
                EffectTypeId = effectTypeId
            };
        }

        public static List<EffectParams> FromIdAsList(EffectTypeId effectTypeId)
        {
            return new List<EffectParams>
            {
                FromId(effectTypeId)
            };
        }
    }
}
