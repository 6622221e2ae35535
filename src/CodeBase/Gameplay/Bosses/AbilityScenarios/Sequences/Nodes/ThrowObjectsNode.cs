/*
 * Graph node configuring thrown objects: spawn point ids, the throwable prefab, a speed that
 * defaults to 1, a cast point flag and random count limits, tagged ThrowObjects.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.CustomConfigs;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Projectiles.Views;
using Gameplay.Bosses.AbilityScenarios;
using Gameplay.Bosses.AbilityScenarios.Sequences.Nodes;
using UnityEngine;
using XNode;

namespace CodeBase.Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ThrowObjectsNode")]
    [Node.NodeTint("#09094e")]
    public class ThrowObjectsNode : SequenceNode
    {
        public List<SpawnPointId> SpawnPoints;
        public ThrowableObject Prefab;
        public float Speed = 1;
        public bool WithoutCastPoint;
        public RandomSpawnSettings RandomSettings;

        public override BossAbility Id => BossAbility.ThrowObjects;
    }
}
