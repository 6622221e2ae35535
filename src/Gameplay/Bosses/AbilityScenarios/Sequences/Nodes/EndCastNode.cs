/*
 * Sequence node marking the end of a cast; it adds only its fixed EndCast id.
 */
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("EndCastNode"), Node.NodeTint("#01579b")]
    public class EndCastNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.EndCast;
    }
}
