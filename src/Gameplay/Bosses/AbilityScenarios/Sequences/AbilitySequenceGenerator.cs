/*
 * Produces ability nodes from a graph of sequence nodes and keeps one history for the main track
 * and one for a parallel track. Initialize must run first. It splits the graph's sequence nodes by
 * kind into triggers, base sequences and parallel nodes, initializes and resets them, and wires
 * their conditions to the owner. Next and NextParallel follow the chain from the last recorded
 * node. When nothing is recorded or the chain has ended, they pick a random entry whose conditions
 * hold. On the main track, triggers take priority over base sequences. Picked nodes are appended
 * to the matching history, which the readiness and condition checks then read. Interrupt appends a
 * new interrupt node to the main history.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.Infrastructure;
using Gameplay.Bosses.AbilityScenarios.Conditions.Abstract;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;
using Extensions = Assets.CodeBase.Common.Extensions.Extensions;

namespace Gameplay.Bosses.AbilityScenarios.Sequences
{
    public class AbilitySequenceGenerator : IAbilitySequenceGenerator
    {
        /// <summary>
        /// Main-track record of returned nodes, oldest first. Its last entry decides where the next
        /// pick continues, and readiness checks read the whole list.
        /// </summary>
        protected List<AbilityNode> History { get; } = new List<AbilityNode>();
        protected List<AbilityNode> ParallelHistory { get; } = new List<AbilityNode>();
        protected List<SequenceNode> AllSequenceNodes;
        protected List<SequenceNode> Triggers;
        protected List<SequenceNode> BaseSequenceNodes;
        protected List<SequenceNode> ParallelNodes;
        protected IAffectable Owner;

        /// <summary>
        /// Scratch list reused by every random entry pick. It starts at the trigger count, but Add
        /// grows it when more base or parallel entries qualify.
        /// </summary>
        private List<SequenceNode> _nodeBuffer;

        /// <summary>
        /// Returns null when the history is empty. GenerateNext reads it only after its own count
        /// check.
        /// </summary>
        public AbilityNode LastInHistory => History.Count > 0 ? History[^1] : null;
        public AbilityNode LastInParallelHistory => ParallelHistory.Count > 0 ? ParallelHistory[^1] : null;

        public virtual void Initialize(AbilitySequenceGraph sequences, IAffectable owner)
        {
            Owner = owner;
            // Both histories are cleared here, so nothing carries over between calls.
            ParallelHistory.Clear();
            History.Clear();
                
            AllSequenceNodes = sequences
                .nodes
                .Where(x => x is SequenceNode)
                .Cast<SequenceNode>()
                .ToList();
            
            Triggers = AllSequenceNodes
                .Where(sequenceNode => sequenceNode.Kind == SequenceKind.Trigger)
                .ToList();
            
            _nodeBuffer = new List<SequenceNode>(Triggers.Count);
            
            BaseSequenceNodes = AllSequenceNodes
                .Where(sequenceNode => sequenceNode.Kind == SequenceKind.BaseSequence)
                .ToList();
            
            ParallelNodes = AllSequenceNodes
                .Where(sequenceNode => sequenceNode.Kind == SequenceKind.Parallel)
                .ToList();

            AllSequenceNodes.ForEach(x => x.Initialize());
            AllSequenceNodes.ForEach(x => x.FullReset());

            InjectDependenciesForConditions();
        }

        /// <summary>
        /// A null result is not recorded. A failed pick therefore leaves the history unchanged, and
        /// the next call retries from the same point.
        /// </summary>
        public AbilityNode Next()
        {
            AbilityNode nextNode = GenerateNext();

            if (nextNode != null)
                History.Add(nextNode);

            return nextNode;
        }

        public AbilityNode NextParallel()
        {
            AbilityNode nextNode = GenerateNextParallel();

            if (nextNode != null)
                ParallelHistory.Add(nextNode);

            return nextNode;
        }

        /// <summary>
        /// The node is created at runtime and appended directly. The following Next call treats it
        /// as the last node and continues from its IsFinal and Next.
        /// </summary>
        public virtual void Interrupt()
        {
            AbilityNode interruptNode = ScriptableObject.CreateInstance<InterruptNode>().With(x => x.name = "Interrupt Node");

            History.Add(interruptNode);
        }

        /// <summary>
        /// An empty history or a final last node restarts from an entry. Otherwise the chain
        /// continues from the last node.
        /// </summary>
        protected virtual AbilityNode GenerateNext()
        {
            if (History.Count == 0)
                return TriggerOrBaseEntry();
                
            AbilityNode lastInHistory = LastInHistory;

            if (lastInHistory.IsFinal)
                return TriggerOrBaseEntry();
            
            return NextReadyNode(lastInHistory, History);
        }

        /// <summary>
        /// A trigger wins whenever one qualifies. Base sequences are used only when
        /// RandomSatisfiedTriggerEntry returns null.
        /// </summary>
        protected AbilityNode TriggerOrBaseEntry()
        {
            SequenceNode triggerEntry = RandomSatisfiedTriggerEntry();
            return triggerEntry != null ? triggerEntry : RandomBaseSequenceEntry();
        }

        private AbilityNode GenerateNextParallel()
        {
            if (ParallelHistory.Count == 0)
                return RandomSatisfiedParallelEntry();
            
            AbilityNode lastInHistory = LastInParallelHistory;

            if (lastInHistory.IsFinal)
                return RandomSatisfiedParallelEntry();
            
            return NextReadyNode(lastInHistory, ParallelHistory);
        }

        /// <summary>
        /// Follows the Next links from the last node and skips nodes that are not ready for this
        /// history. It stops at the first ready node, or at a final node even if that node is not
        /// ready. For example, A→B (not ready)→C (ready) returns C. The loop has no other exit, so
        /// it relies on the chain reaching a ready or final node.
        /// </summary>
        protected virtual AbilityNode NextReadyNode(AbilityNode lastInHistory, List<AbilityNode> history)
        {
            AbilityNode result = lastInHistory;

            while (true)
            {
                result = result.Next;

                if (result.IsReady(history) || result.IsFinal)
                    break;
            }
            
            return result;
        }

        /// <summary>
        /// Base entries are filtered with IsReady against the main history, while trigger and
        /// parallel entries use AllConditionsSatisfied. All three skip disabled and non-entry
        /// nodes.
        /// </summary>
        protected SequenceNode RandomBaseSequenceEntry()
        {
            _nodeBuffer.Clear();
            var count = 0;
            foreach (SequenceNode node in BaseSequenceNodes)
            {
                if (node.Disabled) continue;
                if (!node.IsEntry) continue;
                if (!node.IsReady(History)) continue;
                _nodeBuffer.Add(node);
                count++;
            }

            // count equals the number of nodes added since Clear, so the pick considers only this
            // call's candidates.
            return _nodeBuffer.PickRandomNonAlloc(count);
        }
        
        protected SequenceNode RandomSatisfiedTriggerEntry()
        {
            _nodeBuffer.Clear();
            var count = 0;
            foreach (SequenceNode node in Triggers)
            {
                if (node.Disabled) continue;
                if (!node.IsEntry) continue;
                if (!node.AllConditionsSatisfied(History)) continue;
                _nodeBuffer.Add(node);
                count++;
            }

            return _nodeBuffer.PickRandomNonAlloc(count);
        }
        
        protected SequenceNode RandomSatisfiedParallelEntry()
        {
            _nodeBuffer.Clear();
            var count = 0;
            foreach (SequenceNode node in ParallelNodes)
            {
                if (node.Disabled) continue;
                if (!node.IsEntry) continue;
                // Parallel entries are checked against the parallel history, not the main one.
                if (!node.AllConditionsSatisfied(ParallelHistory)) continue;
                _nodeBuffer.Add(node);
                count++;
            }

            return _nodeBuffer.PickRandomNonAlloc(count);
        }

        /// <summary>
        /// Only nodes with conditions are visited. Each condition receives its owner and node
        /// before Injected.Inject runs, so all three are set before it is first evaluated.
        /// </summary>
        private void InjectDependenciesForConditions()
        {
            foreach (SequenceNode sequenceNode in AllSequenceNodes.Where(x => !x.Conditions.IsNullOrEmpty()))
            foreach (NodeCondition nodeCondition in sequenceNode.Conditions)
            {
                nodeCondition.SetOwner(Owner);
                nodeCondition.SetNode(sequenceNode);
                Injected.Inject(nodeCondition);
            }
        }
    }
}
