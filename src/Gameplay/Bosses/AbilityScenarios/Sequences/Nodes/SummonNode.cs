/*
 * Summon node whose readiness combines its configured conditions with a vacancy check for its own
 * AllyPosition. Initialize builds that check and injects it, so Initialize must run before IsReady
 * or AllConditionsSatisfied is called, or the field is null.
 */
using System.Linq;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios.Conditions;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("SummonNode"), Node.NodeTint("#4e1609")]
    public class SummonNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.Summon;
        public int Index = 1;
        public AllyPosition AllyPosition;
        public MonsterTypeId[] AllyIds;
        
        private AreSummonSpotsVacant _dynamicVacantSpotCondition;

        /// <summary>
        /// Positions is fixed here, so a later change to AllyPosition does not reach the condition
        /// until Initialize runs again.
        /// </summary>
        public override void Initialize()
        {
            _dynamicVacantSpotCondition = new AreSummonSpotsVacant()
            {
                Positions = new System.Collections.Generic.List<AllyPosition> { AllyPosition }
            };
            Injected.Inject(_dynamicVacantSpotCondition);
        }

        /// <summary>
        /// Unlike the base SequenceNode, readiness always goes through the vacancy check, even when
        /// no conditions are configured.
        /// </summary>
        public override bool IsReady(System.Collections.Generic.List<AbilityNode> history) =>
            AllConditionsSatisfied(history);

        public override bool AllConditionsSatisfied(System.Collections.Generic.List<AbilityNode> history)
        {
            // A null list counts as satisfied here, unlike in SequenceNode.
            bool allSatisfied = Conditions == null || Conditions.All(c => c.Satisfied(history));

            // Configured conditions are reset once they pass, even if the vacancy check below then
            // fails. For example, if every condition is true but the spot is occupied, the
            // conditions are still reset and the call returns false.
            if (allSatisfied)
                ResetSatisfiedConditions();

            return allSatisfied && _dynamicVacantSpotCondition.Satisfied(history);
        }
    }
}
