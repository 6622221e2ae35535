/*
 * While enabled, spawns a random knot prefab under a random empty spawn point. Enabling schedules
 * the first attempt after SpawnDelay, and each attempt schedules the next one after SpawnPeriod.
 * Disabling destroys the pending delay token. A point counts as occupied while it has any child,
 * so removing a spawned knot frees its point.
 */
using System.Collections.Generic;
using Common;
using CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.ElusiveLuck
{
    public class ElusiveLuckKnotSpawner : MonoBehaviour
    {
        public GameObject[] KnotPrefabs = System.Array.Empty<GameObject>();
        public Transform[] SpawnPoints = System.Array.Empty<Transform>();

        private readonly List<Transform> _freeParents = new List<Transform>();
        public FloatValue SpawnDelay = new FloatValue(5f);
        public FloatValue SpawnPeriod = new FloatValue(20f);
        public int SimultaneousSpawnedCount = 1;
        
        private int _spawnedCount;
        private DelayToken _delayed;

        private void OnEnable() => 
            LaunchStartDelay();
        
        private void LaunchStartDelay() => 
            _delayed = Delay.For(SpawnDelay.Value(), SpawnAndSchedule);

        /// <summary>
        /// The next attempt is scheduled even when Spawn returns early, so the loop keeps running
        /// while all points are full.
        /// </summary>
        private void SpawnAndSchedule()
        {
            Spawn();
            Schedule(SpawnPeriod.Value());
        }

        private void RefreshFreeSpawnPoints()
        {
            _freeParents.Clear();
            
            foreach (var point in SpawnPoints) 
                if(point.childCount == 0)
                    _freeParents.Add(point);
        }

        private void Schedule(float time)
        {
            _delayed = Delay.For(time, SpawnAndSchedule);
        }

        private void Spawn()
        {
            RefreshFreeSpawnPoints();
            // Occupied points count as spawned. With 3 points and 1 free, the count is 2, and with
            // SimultaneousSpawnedCount at 1 nothing spawns.
            _spawnedCount = SpawnPoints.Length - _freeParents.Count;
            
            // The attempt is skipped if there are no prefabs, no free point, or the limit of
            // occupied points is reached.
            if(KnotPrefabs.Length == 0 || _freeParents.Count == 0 || _spawnedCount >= SimultaneousSpawnedCount)
                return;
            
            var prefab = KnotPrefabs.PickRandom();
            var parent = _freeParents.PickRandom();
            
            Injected.Instantiate(prefab, parent);
        }

        private void OnDisable()
        {
            _delayed.SafeDestroy();
            _delayed = null;
        }
    }
}
