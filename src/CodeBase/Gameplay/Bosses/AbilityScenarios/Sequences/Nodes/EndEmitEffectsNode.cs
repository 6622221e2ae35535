/*
 * Graph node with no settings; its only content is the EndEmitEffects ability Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("EndEmitEffectsNode")]
    [Node.NodeTint("#09294e")]
    public class EndEmitEffectsNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.EndEmitEffects;
    }
}
