/*
 * On Start, this waits for the spawned-all promises of every PeriodicObjectSpawner found among its
 * children at Awake, then kills the assigned minion. The kill happens at once or after KillDelay
 * through a coroutine, and after a delayed kill this object can optionally deactivate itself.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.View.Controllers.Enemies;
using RSG;
using UnityEngine;
using View.Controllers.Locations.SpawnPoints;

namespace CodeBase.View.Controllers.Locations.SpawnPoints
{
    public class KillOnChildSpawnersFinished : MonoBehaviour
    {
        public MinionController KillTarget;
        public float KillDelay;
        public bool DeactivateSelfAfterKill;
        private List<PeriodicObjectSpawner> _spawners;

        private void Awake() =>
            _spawners = GetComponentsInChildren<PeriodicObjectSpawner>().ToList();

        public void Start()
        {
            // Unity's Awake-before-Start order ensures the spawner list exists here; the kill
            // waits until every collected promise resolves.
            Promise.All(_spawners.Select(x => x.SpawnedAllPromise))
                .Done(Kill);
        }

        private void Kill()
        {
            // A delay of zero or less kills on the spot.
            if (KillDelay <= 0)
            {
                KillTarget.KillMonster();
                return;
            }

            global::Common.Delay.WithCoroutineFor(KillDelay, () =>
            {
                KillTarget.KillMonster();
                if (DeactivateSelfAfterKill)
                    gameObject.SetActive(false);
            });
        }
    }
}
