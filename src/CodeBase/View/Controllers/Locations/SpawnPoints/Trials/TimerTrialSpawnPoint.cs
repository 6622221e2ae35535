/*
 * Runs a timed trial. When a player trigger enters the zone, the countdown of TimeLimit starts
 * and, after StartDelay, the configured entries spawn one by one, each followed by its own delay.
 * If the countdown reaches zero while the player is alive and the point is not yet cleared, the
 * point is marked cleared and OnTrialBeaten fires. Respawn stops coroutines, destroys what was
 * spawned and re-arms the trigger. The point registers with the location on start and unregisters
 * when destroyed.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Controllers.Locations;
using UnityEngine;
using UnityEngine.Events;
using Zenject;
using Object = UnityEngine.Object;

namespace CodeBase.View.Controllers.Locations.SpawnPoints.Trials
{
    public class TimerTrialSpawnPoint : SpawnPoint
    {
        public float TimeLimit;
        public float StartDelay;
        public List<SpawnerDelayEntry> Entries;
        public BoxCollider2D TriggerZone;
        public UnityEvent OnTrialBeaten;
        private LocationContainer _location;
        private ITime _time;
        private readonly List<GameObject> _spawnedObjects = new List<GameObject>();
        private int _currentSpawnerIndex;
        private float _timeLeft;
        private bool _started;

        [Inject]
        private void Construct(LocationContainer location, ITime time)
        {
            _time = time;
            _location = location;
        }

        protected override void OnStart()
        {
            base.OnStart();
            _location.RegisterSpawnPoint(this);
        }

        public override void Update()
        {
            // Nothing counts down until InitiateTrial sets _started.
            if (!_started)
                return;

            _timeLeft -= _time.DeltaTime;

            if (_timeLeft <= 0 && !Player.IsDead && !Cleared)
                CompleteTrial();

            // The player's death stops the countdown; a new trial needs Respawn to re-enable the
            // trigger and then a fresh trigger entry.
            if (Player.IsDead)
                _started = false;
        }


        private void CompleteTrial()
        {
            Cleared = true;
            OnTrialBeaten?.Invoke();
            Debug.Log("Finished");
        }

        public override void Respawn()
        {
            StopAllCoroutines();
            _timeLeft = TimeLimit;
            TriggerZone.enabled = true;
            _started = false;
            _currentSpawnerIndex = 0;
            // Destroyed objects compare as false in Unity, so ones already removed are skipped.
            foreach (GameObject spawned in _spawnedObjects)
                if (spawned)
                    Destroy(spawned);

            _spawnedObjects.Clear();
        }

        public void OnTriggerEnter2D(Collider2D collision)
        {
            if (collision.IsOfLayer("PlayerTrigger"))
            {
                // Disabling the trigger stops repeated entries, and InitiateTrial also ignores
                // calls while a trial is running.
                TriggerZone.enabled = false;
                InitiateTrial();
            }
        }

        private void InitiateTrial()
        {
            if (_started)
                return;

            _started = true;
            _timeLeft = TimeLimit;
            global::Common.Delay.WithCoroutineFor(StartDelay, this)
                .Done(NextSpawn);
        }

        private void NextSpawn()
        {
            // Ends the spawn chain once the index passes the last entry.
            if (_currentSpawnerIndex >= Entries.Count)
                return;

            GameObject spawned = Injected.Instantiate(Entries[_currentSpawnerIndex].Prefab,
                Entries[_currentSpawnerIndex].Position.position, Quaternion.identity);
            _spawnedObjects.Add(spawned);
            AfterSpawnDelay();
        }

        /// <summary>
        /// The delay reads the current entry before the index advances, so entry i's DelayAfter
        /// separates spawn i from spawn i+1. Example: entries with DelayAfter 1 and 2 spawn after
        /// StartDelay, then one second later, then one more 2-second wait ends the chain.
        /// </summary>
        private void AfterSpawnDelay()
        {
            global::Common.Delay
                .WithCoroutineFor(Entries[_currentSpawnerIndex].DelayAfter, this)
                .Done(NextSpawn);
            _currentSpawnerIndex++;
        }

        public override void LoadProgress(ProgressData progress)
        {
            base.LoadProgress(progress);
            // A trial already cleared in saved progress keeps its trigger off, so it cannot be
            // started again.
            if (Cleared)
                TriggerZone.enabled = false;
        }

        protected override void OnDestroying() =>
            _location.UnregisterSpawnPoint(this);
    }
}
