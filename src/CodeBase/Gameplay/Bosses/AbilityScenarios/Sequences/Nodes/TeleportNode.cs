/*
 * Graph node holding an index that defaults to 1, tagged with the Teleport ability Id.
 */
using System.Collections.Generic;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("TeleportNode")]
    [Node.NodeTint("#01474b")]
    public class TeleportNode : SequenceNode
    {
        public int Index = 1;
        public override BossAbility Id => BossAbility.Teleport;
        
        /// <summary>
        /// Builds a new list containing 1 to 4 on every call.
        /// </summary>
        private List<int> AnimationIndices() => new() { 1, 2, 3, 4 };
    }
}
