/*
 * One step of a timed trial: which prefab to spawn, where, and how long to wait after it.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Controllers.Locations.SpawnPoints.Trials
{
    [Serializable]
    public class SpawnerDelayEntry
    {
        public GameObject Prefab;
        public float DelayAfter;
        public Transform Position;
    }
}
