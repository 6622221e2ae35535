/*
 * Sequence node for a shrapnel shot, holding a fall delay and effect descriptions marked for Odin
 * serialization. Its Id is fixed to TormentressShrapnel.
 */
using System.Collections.Generic;
using Gameplay.EffectProcessing;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ShrapnelShotNode"), Node.NodeTint("#302500")]
    public class ShrapnelShotNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.TormentressShrapnel;
        public float FallDelay;
        
        [OdinSerialize]
        public List<EffectDescription> Effects;
    }
}
