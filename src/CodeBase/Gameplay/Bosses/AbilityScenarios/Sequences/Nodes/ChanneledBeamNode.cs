/*
 * Graph node for channeled beam settings: channel time, effect value and type, stamina damage,
 * damage delay and period, and a cast index that defaults to 1.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Common;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ChanneledBeam")]
    [Node.NodeTint("#1e0e47")]
    public class ChanneledBeamNode : SequenceNode
    {
        /// <summary>
        /// HideInInspector hides these fields from Unity's default inspector, but they are still
        /// serialized.
        /// </summary>
        [HideInInspector] public float ChannelTime = 5;
        [HideInInspector] public float EffectValue = 1;
        [HideInInspector] public EffectTypeId EffectId = EffectTypeId.Damage;
        [HideInInspector] public FloatValue StaminaDamage = new(1);
        [HideInInspector] public float DamageDelay = 0.2f;
        [HideInInspector] public float DamagePeriod = 1;
        public int CastIndex = 1;
    }
}
