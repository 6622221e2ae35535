/*
 * Graph node with no settings, tagged with the Pause ability Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("EntryPauseNode")]
    [Node.NodeTint("#5b5b5b")]
    public class EntryPauseNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.Pause;
    }
}
