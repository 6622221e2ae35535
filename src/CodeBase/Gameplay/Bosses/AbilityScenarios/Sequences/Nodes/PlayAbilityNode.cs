/*
 * Graph node holding only an ability index, which defaults to 1, tagged with the PlayAbility
 * ability Id.
 */
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("PlayAbilityNode")]
    [Node.NodeTint("#01579b")]
    public class PlayAbilityNode : SequenceNode
    {
        public int Index = 1;
        public override BossAbility Id => BossAbility.PlayAbility;
    }
}
