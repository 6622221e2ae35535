/*
 * Pause node that is always ready and has no conditions; AfterAbilityCountInHistory skips history
 * entries carrying its Pause id.
 */
using System.Collections.Generic;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("PauseNode")]
    public class PauseNode : AbilityNode
    {
        public override BossAbility Id => BossAbility.Pause;
        public override bool IsReady(List<AbilityNode> history) => true;
        public override bool AllConditionsSatisfied(List<AbilityNode> history) => true;
    }
}
