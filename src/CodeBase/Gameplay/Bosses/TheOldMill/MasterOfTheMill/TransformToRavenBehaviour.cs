/*
 * Spawns the master raven when this module acts. It creates one raven at the spawn point, marks it
 * as a boss-dependent add and as the master raven, registers it with the enemy pack, enters it
 * into battle and sends it along the master raven route.
 */
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.Gameplay.BehaviourModules;
using Assets.CodeBase.Infrastructure;
using Gameplay.Components;
using UnityEngine;
using View.Components.WayPoints;
using Zenject;

namespace CodeBase.Gameplay.Bosses.TheOldMill.MasterOfTheMill
{
    public class TransformToRavenBehaviour : BehaviourModule
    {
        private readonly int _flyInStateHash = Animator.StringToHash("Base Layer.FlyIn");
        public MinionController RavenPrefab;
        public TransformsArray MasterRavenWaypoints;
        public Transform SpawnPoint;
        private EnemyPackController _enemyPack;
        
        [Inject]
        private void Construct(EnemyPackController enemyPack)
        {
            _enemyPack = enemyPack;
        }

        public override void Act()
        {
            MinionController raven = RavenPrefab.Instantiate(SpawnPoint.transform.position, Quaternion.identity);
            raven.MinionEntity.isBossDependant = true;
            raven.MinionEntity.isBossAdd = true;
            raven.MinionEntity.isMasterRaven = true;
            _enemyPack.Register(raven);
            raven.EnteredBattle();
            // The route is set after battle entry, and MovingOnRoute must be on the raven prefab
            // or GetComponent returns null here.
            raven.GetComponent<CodeBase.Gameplay.Common.Behaviours.MovingOnRoute>().WayPoints = MasterRavenWaypoints;
        }
    }
}
