/*
 * Sequence node marking the start of a cast, with a cast index that defaults to 1.
 */
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("StartCastNode"), Node.NodeTint("#01579b")]
    public class StartCastNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.StartCast;
        public int CastIndex = 1;
    }
}
