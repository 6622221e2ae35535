/*
 * Graph node pairing a list of allies with the effects and interval to emit, tagged
 * AllyStartEmitEffects. NodeWidth widens the node so the emit settings fit in the graph editor.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyStartEmitEffectsNode")]
    [Node.NodeTint("#09294e")]
    [Node.NodeWidth(520)]
    public class AllyStartEmitEffectsNode : SequenceNode
    {
        public List<AllyPosition> Allies;
        public EmitParams EmitParams;
        
        public override BossAbility Id => BossAbility.AllyStartEmitEffects;
    }
}
