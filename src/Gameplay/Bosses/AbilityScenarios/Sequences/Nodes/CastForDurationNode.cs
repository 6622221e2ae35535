/*
 * Sequence node for casting over a period, with a cast index that defaults to 1.
 */
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("CastForDuration"), Node.NodeTint("#01579b")]
    public class CastForDurationNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.CastForDuration;
        public int CastIndex = 1;
    }
}
