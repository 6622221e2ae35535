/*
 * Sequence node holding the effect descriptions to apply at the cast point. Its Id is fixed to
 * ApplyEffectOnCastPoint, and the list is stored by Odin.
 */
using System;
using System.Collections.Generic;
using Gameplay.EffectProcessing;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ApplyEffectOnCastPointNode"), Node.NodeTint(0, .3f, 0), Node.NodeWidth(400)]
    public class ApplyEffectOnCastPointNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.ApplyEffectOnCastPoint;

        [NonSerialized, OdinSerialize]
        public List<EffectDescription> Effects;
    }
}
