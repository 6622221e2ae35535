/*
 * Sequence node that gates itself on a list of conditions checked against the ability history.
 * With no conditions it is always ready; otherwise every condition must pass, after which all of
 * them are reset. FullReset also clears the per-battle state of conditions built on
 * TriggerOnceInBattleCondition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("SequenceNode"), Node.NodeTint(.25f, 0, .3f), Node.NodeWidth(350)]
    public class SequenceNode : AbilityNode
    {
        public SequenceKind Kind;
        public bool IsConditional => !Conditions.IsNullOrEmpty();

        /// <summary>
        /// Odin stores this polymorphic condition list, which Unity's serializer skips.
        /// </summary>
        [NonSerialized, OdinSerialize]
        public List<NodeCondition> Conditions;

        /// <summary>
        /// Short-circuits, so a node with a null or empty list never evaluates any conditions.
        /// </summary>
        public override bool IsReady(List<AbilityNode> history) => !IsConditional || AllConditionsSatisfied(history);

        public override bool AllConditionsSatisfied(List<AbilityNode> history)
        {
            // All stops at the first failing condition, so later conditions are not evaluated. A
            // null list gives false and an empty one gives true.
            bool allSatisfied = Conditions != null && Conditions.All(c => c.Satisfied(history));

            // Reset runs only after a full pass; a failed check leaves every condition untouched
            // by this method.
            if (allSatisfied) 
                ResetSatisfiedConditions();

            return allSatisfied;
        }

        public void ResetSatisfiedConditions()
        {
            if(!IsConditional)
                return;
            
            foreach (NodeCondition condition in Conditions) 
                condition.Reset();
        }
        
        /// <summary>
        /// Only TriggerOnceInBattleCondition entries are touched, each by Reset and then
        /// ResetForNewBattle; all other conditions keep their state.
        /// </summary>
        public void FullReset()
        {
            if(!IsConditional)
                return;
            
            foreach (NodeCondition condition in Conditions) 
                if(condition is TriggerOnceInBattleCondition triggerOnce)
                {
                    triggerOnce.Reset();
                    triggerOnce.ResetForNewBattle();
                }
        }
    }
}
