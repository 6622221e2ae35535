/*
 * Sequence node for a shooting attack, holding an index, Odin-stored attack settings, a bullet
 * prefab and spawn points. Its Id is fixed to ShootingAttack.
 */
using System;
using CodeBase.Gameplay.BehaviourModules.Common;
using CodeBase.Gameplay.Bosses.Common.Spawn;
using CodeBase.Gameplay.Projectiles.Views;
using Sirenix.Serialization;
using XNode;

namespace Gameplay.Bosses.AbilityScenarios.Sequences.Nodes
{
    [Node.CreateNodeMenu("ShootingAttackNode"), Node.NodeTint("#4e1609"), Node.NodeWidth(480)]
    public class ShootingAttackNode : SequenceNode
    {
        public override BossAbility Id => BossAbility.ShootingAttack;
        
        public int Index;

        /// <summary>
        /// Unity's serializer skips this field, and the Odin serializer stores it.
        /// </summary>
        [NonSerialized, OdinSerialize] 
        public AttackSettings Settings;

        public Bullet BulletPrefab;
        
        public System.Collections.Generic.List<SpawnPointId> SpawnPoints;
    }
}
