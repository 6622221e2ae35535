/*
 * Asset type for an ability sequence graph, creatable from the editor's asset menu.
 */
using UnityEngine;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [CreateAssetMenu(menuName = "Greedventory/AbilityGraph", fileName = "abilitySequences")]
    public class AbilitySequenceGraph : NodeGraph { }
}
