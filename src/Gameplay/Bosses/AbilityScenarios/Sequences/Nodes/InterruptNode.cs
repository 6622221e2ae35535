/*
 * Plain ability node that is always ready and always has its conditions met; it keeps the
 * serialized id.
 */
using System.Collections.Generic;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    public class InterruptNode : AbilityNode
    {
        public override bool IsReady(List<AbilityNode> history) => true;
        public override bool AllConditionsSatisfied(List<AbilityNode> history) => true;
    }
}
