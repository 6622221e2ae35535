/*
 * Sequence node for a boss attack, holding projectile settings, an index and effect descriptions.
 * Its Id is fixed to Attack.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.EffectProcessing;
using Sirenix.OdinInspector;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AttackNode"), Node.NodeTint("#4e1609")]
    public class AttackNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.Attack;
        public AttackProjectileParams Projectile;
        public int Index;
        
        
        /// <summary>
        /// Stored by the Odin serializer instead of Unity's.
        /// </summary>
        [NonSerialized, OdinSerialize]
        public List<EffectDescription> Effects;

    }
}
