/*
 * Sequence node that ends an ally cast for the listed ally positions; its Id is fixed to
 * AllyEndCast.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.Common.Summon;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllyEndCastNode"), Node.NodeTint("#01676b")]
    public class AllyEndCastNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.AllyEndCast;
        public List<AllyPosition> Allies;
    }
}
