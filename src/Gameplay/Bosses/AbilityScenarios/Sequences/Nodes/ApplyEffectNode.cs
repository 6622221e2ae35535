/*
 * Sequence node that applies a list of effect descriptions to a chosen target, with optional spawn
 * points. Its Id is fixed to ApplyEffect.
 */
using System;
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using Gameplay.EffectProcessing;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ApplyEffectNode"), Node.NodeTint(0, .3f, 0), Node.NodeWidth(400)]
    public class ApplyEffectNode : SequenceNode 
    {
        public override BossAbility Id => BossAbility.ApplyEffect;
        public ApplyEffectTarget Target;

        /// <summary>
        /// Stored by the Odin serializer, since Unity's serializer skips fields marked
        /// NonSerialized.
        /// </summary>
        [NonSerialized, OdinSerialize]
        public List<EffectDescription> Effects;
        
        public List<SpawnPointId> SpawnPoints;
    }
}
