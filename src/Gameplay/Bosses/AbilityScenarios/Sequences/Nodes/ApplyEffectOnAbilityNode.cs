/*
 * Sequence node that applies effects to the listed allies, with an index that defaults to 1. Its
 * Id is fixed to ApplyEffectOnAbility.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.EffectProcessing;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ApplyEffectOnAbilityNode"), Node.NodeTint(0, .3f, 0), Node.NodeWidth(400)]
    public class ApplyEffectOnAbilityNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.ApplyEffectOnAbility;

        /// <summary>
        /// Both lists are stored by the Odin serializer rather than by Unity's.
        /// </summary>
        [NonSerialized, OdinSerialize]
        public List<AllyPosition> TargetAllies;

        [NonSerialized, OdinSerialize]
        public List<EffectDescription> Effects;

        public int Index = 1;
    }
}
