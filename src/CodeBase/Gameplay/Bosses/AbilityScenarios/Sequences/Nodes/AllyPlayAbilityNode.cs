/*
 * Graph node listing allies and one ability index (default 1), tagged with the AllyPlayAbility
 * ability Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyPlayAbilityNode")]
    [Node.NodeTint("#01579b")]
    public class AllyPlayAbilityNode : SequenceNode
    {
        public System.Collections.Generic.List<CodeBase.Gameplay.Bosses.Common.Summon.AllyPosition> Allies;
        public int Index = 1;
        
        public override BossAbility Id => BossAbility.AllyPlayAbility;
    }
}
