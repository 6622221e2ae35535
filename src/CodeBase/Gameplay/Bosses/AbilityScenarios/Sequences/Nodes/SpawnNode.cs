/*
 * Graph node with spawn settings for the boss itself: spawn point ids, the prefab, a cast point
 * flag, random count limits and lifetime options, where CustomLifeTime defaults to -1. Tagged
 * Spawn.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("SpawnNode")]
    [Node.NodeTint("#09294e")]
    public class SpawnNode : SequenceNode
    {
        public List<SpawnPointId> SpawnPoints;
        public GameObject SpawnPrefab;
        public bool WithoutCastPoint;
        public RandomSpawnSettings RandomSettings;
        public float CustomLifeTime = -1;
        public bool CustomizeLifetime;
        public bool LifeTimeAsDuration;
        
        public override BossAbility Id => BossAbility.Spawn;
    }
}
