/*
 * Graph node with spawn settings for one ally. It holds spawn point ids, the prefab, a cast point
 * flag, random count limits and lifetime options. CustomLifeTime defaults to -1, alongside the
 * CustomizeLifetime and LifeTimeAsDuration flags, and the node is tagged AllySpawn.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Bosses.Common.Summon;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("AllySpawnNode")]
    [Node.NodeTint("#09294e")]
    public class AllySpawnNode : SequenceNode
    {
        public AllyPosition Ally;
        public List<SpawnPointId> SpawnPoints;
        public GameObject SpawnPrefab;
        public bool WithoutCastPoint;
        public RandomSpawnSettings RandomSettings;
        public float CustomLifeTime = -1;
        public bool CustomizeLifetime;
        public bool LifeTimeAsDuration;
        
        public override BossAbility Id => BossAbility.AllySpawn;
    }
}
