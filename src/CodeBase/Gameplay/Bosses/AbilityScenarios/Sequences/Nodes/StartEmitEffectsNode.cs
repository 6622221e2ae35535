/*
 * Graph node carrying the effects and interval to emit, tagged StartEmitEffects. It is widened in
 * the editor so the emit settings fit.
 */
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("StartEmitEffectsNode")]
    [Node.NodeTint("#09294e")]
    [Node.NodeWidth(520)]
    public class StartEmitEffectsNode : SequenceNode
    {
        public EmitParams EmitParams;
        
        public override BossAbility Id => BossAbility.StartEmitEffects;
    }
}
