/*
 * Spawns a crew of Count skeletons when SpawnCrew is called. Each is a prefab drawn from
 * Skeletons, placed at a point drawn from SpawnPoints with no rotation.
 */
using System.Collections.Generic;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using Common.Random;
using JetBrains.Annotations;
using UnityEngine;

namespace CodeBase.Gameplay.Bosses.PlaceOfOrigin.FirstHero.Companions
{
    public class SkeletalCrewSpawnBehaviour : ControllerBase
    {
        public int Count = 2;

        public List<Transform> SpawnPoints;
        
        public List<GameObject> Skeletons;
        
        private RandomPicker<Transform> _spawnPointPicker;
        private RandomPicker<GameObject> _skeletonPicker;

        protected override void OnAwake()
        {
            base.OnAwake();
            
            // The pickers are built in OnAwake, so both lists must be filled before then, and
            // SpawnCrew depends on them.
            _spawnPointPicker = new RandomPicker<Transform>(SpawnPoints);
            _skeletonPicker = new RandomPicker<GameObject>(Skeletons);
        }

        [UsedImplicitly]
        public void SpawnCrew()
        {
            // A Count of 0 or less spawns nothing.
            for (var k = 0; k < Count; k++) 
                Injected.Instantiate(_skeletonPicker.Next(),
                                     _spawnPointPicker.Next().position,
                                     Quaternion.identity);
        }
    }
}
