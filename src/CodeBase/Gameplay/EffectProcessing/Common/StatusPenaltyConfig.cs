/*
 * Asset listing threshold penalties in lookup order, plus the penalty used when a value exceeds
 * every threshold.
 */
using System.Collections.Generic;
using Sirenix.Serialization;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.EffectProcessing.Common
{
    [CreateAssetMenu(menuName = "Greedventory/Status Penalty Config", fileName = "StatusPenaltyConfig")]
    public class StatusPenaltyConfig : SerializedScriptableObject
    {
        public List<StatusPenalty> Penalties;
        public float MaxPenalty;
    }
}
