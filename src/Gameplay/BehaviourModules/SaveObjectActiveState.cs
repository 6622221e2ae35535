/*
 * Saves and restores whether a GameObject is active, in the dungeon state of its scene, keyed by
 * the Id of the UniqueId on the same object. The object registers with the progress service when
 * injected and unregisters on destroy. LoadProgress applies a saved state if there is one, and
 * UpdateProgress writes activeSelf.
 */
using System;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using Data.Services;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules
{
    [RequireComponent(typeof(UniqueId))]
    public class SaveObjectActiveState : MonoBehaviour, ISavedProgress
    {
        private UniqueId _uniqueId;
        private IProgressService _progressService;
        
        [Inject]
        public void Construct(IProgressService progressService) =>
            _progressService = progressService;
        
        [Inject]
        public void Initialize()
        {
            _uniqueId = GetComponent<UniqueId>();
            
            _progressService.Register(this);
        }

        public void LoadProgress(Assets.CodeBase.Data.ProgressData progress)
        {
            // If no entry exists for this Id, the object's active state is left unchanged.
            if (progress.DungeonData
                .GetDungeonState(gameObject.scene.name)
                .ObjectActiveStates
                .TryGetValue(_uniqueId.Id,out bool isActiveState))
                gameObject.SetActive(isActiveState);
        }

        public void UpdateProgress(Assets.CodeBase.Data.ProgressData progress)
        {
            // Adds the entry or overwrites it with the current activeSelf, not activeInHierarchy.
            progress.DungeonData
                .GetDungeonState(gameObject.scene.name)
                .ObjectActiveStates[_uniqueId.Id] = gameObject.activeSelf;
        }
        
        /// <summary>
        /// Writes this object's state into the progress service's current data immediately.
        /// </summary>
        public void ForceUpdateProgress() =>
            UpdateProgress(_progressService.Progress);

        private void OnDestroy() =>
            _progressService.Unregister(this);
    }
}
