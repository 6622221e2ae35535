/*
 * Marks a checkpoint as seen and activated. Each frame until it is seen, it tests the sprite
 * against the UI camera and raises BecameSeen once. The first player-trigger entry sets Activated,
 * marks listed spawn points cleared unless they persist after checkpoints, and disables listed
 * objects. Seen is stored per location under the object's UniqueId in WoundsSeen through
 * IProgressService, which it registers with at start and leaves on destroy.
 */
using System;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.MainCamera;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using ModestTree;
using UnityEngine;
using View.Components;
using Zenject;

namespace Assets.CodeBase.View.Controllers.Locations
{
    public class Checkpoint : ControllerBase, ISavedProgress
    {
        public CheckSpriteVisible CheckVisible;
        public SpawnPoint[] ClearedOnActivate;
        public GameObject[] DeactivateOnActivated;

        private LocationContainer _location;
        public bool Activated { get; set; }
        public bool Seen { get; private set; }

        private CameraController _cameras;
        private IProgressService _progressService;
        private UniqueId _uniqueId;

        public event Action BecameSeen;

        [Inject]
        private void Construct(LocationContainer location, IProgressService progressService, CameraController cameras)
        {
            _location = location;
            _cameras = cameras;
            _progressService = progressService;
        }

        protected override void OnStart()
        {
            base.OnStart();
            // The UniqueId must exist before registering, because LoadProgress and UpdateProgress
            // both key by its Id.
            _uniqueId = GetComponent<UniqueId>();
            Assert.IsNotNull(_uniqueId);
            _progressService.Register(this);
        }

        public override void Update()
        {
            // Seen only goes from false to true, so BecameSeen fires at most once per instance,
            // and never if LoadProgress already restored Seen as true.
            if (!Seen && CheckVisible.IsVisible(_cameras.UICamera))
            {
                Seen = true;
                BecameSeen?.Invoke();
            }
        }   

        private void OnDestroy()
        {
            _progressService.Unregister(this);
        }

        public void OnTriggerEnter2D(Collider2D collision)
        {
            // A checkpoint activates once; later trigger entries return here.
            if (Activated)
                return;

            if (!collision.IsOfLayer("PlayerTrigger"))
                return;

            Activated = true;

            if (!ClearedOnActivate.IsNullOrEmpty())
            {
                // Null slots and spawn points with PersistsAfterCheckpoint set are skipped; all
                // others are marked cleared.
                foreach (SpawnPoint spawnPoint in from x in ClearedOnActivate where x != null where !x.PersistsAfterCheckpoint select x)
                    spawnPoint.Cleared = true;
            }

            if (DeactivateOnActivated.IsNullOrEmpty()) 
                return;
            
            foreach (GameObject g in DeactivateOnActivated)
                g.SetActive(false);
        }

        public void LoadProgress(ProgressData progress)
        {
            // A missing key leaves Seen unchanged, so a checkpoint with no saved entry keeps its
            // current value.
            if(progress.DungeonData.GetDungeonState(_location.LocationName).WoundsSeen.TryGetValue(_uniqueId.Id, out bool saved))
                Seen = saved;
        }

        public void UpdateProgress(ProgressData progress)
        {
            progress.DungeonData.GetDungeonState(_location.LocationName).WoundsSeen[_uniqueId.Id] = Seen;
        }
    }
}
