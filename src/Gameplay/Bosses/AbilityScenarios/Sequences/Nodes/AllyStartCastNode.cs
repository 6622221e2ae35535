/*
 * Sequence node that starts an ally cast for the listed positions, with a cast index that defaults
 * to 1.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyStartCastNode"), Node.NodeTint("#01676b")]
    public class AllyStartCastNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.AllyStartCast;
        public List<AllyPosition> Allies;
        public int CastIndex = 1;
    }
}
