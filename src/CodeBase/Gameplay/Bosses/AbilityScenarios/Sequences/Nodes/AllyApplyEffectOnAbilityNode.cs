/*
 * Graph node for an ally ability that carries effects. It records which ally plays it, the ability
 * index (default 1), the targeted allies and the effects, and its Id tags it as
 * AllyApplyEffectOnAbility.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyApplyEffectOnAbilityNode")]
    [Node.NodeWidth(400)]
    [Node.NodeTint(0f, 0.3f, 0f)]
    public class AllyApplyEffectOnAbilityNode : SequenceNode
    {
        public CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition Ally;
        public int Index = 1;
        
        /// <summary>
        /// NonSerialized keeps Unity's serializer off this list, while OdinSerialize has Odin
        /// serialize it instead; the same applies to Effects below.
        /// </summary>
        [System.NonSerialized] [Sirenix.Serialization.OdinSerializeAttribute]
        public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> TargetAllies;
        
        [System.NonSerialized] [Sirenix.Serialization.OdinSerializeAttribute]
        public System.Collections.Generic.List<global::Gameplay.EffectProcessing.EffectDescription> Effects;
        
        public override BossAbility Id => BossAbility.AllyApplyEffectOnAbility;
    }
}
