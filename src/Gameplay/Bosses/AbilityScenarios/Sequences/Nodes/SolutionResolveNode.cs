/*
 * Sequence node holding a solution duration, a spawn point, an artifact id and a dice config. Its
 * Id is fixed to FirstHeroSolutionResolve.
 */
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero;
using Sirenix.OdinInspector;
using UnityEngine;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("SolutionResolveNode (First Hero)")]
    [Node.NodeTint("#AA336A")]
    public class SolutionResolveNode : SequenceNode 
    {
        public override BossAbility Id => BossAbility.FirstHeroSolutionResolve;
        public float SolutionDuration;
        public SpawnPointId SpawnPointId;

        [Tooltip("Unknown for random")] 
        public FirstHeroArtifactId Artifact;
        
        public UnfairDiceConfig UnfairDiceConfig;
    }
}
