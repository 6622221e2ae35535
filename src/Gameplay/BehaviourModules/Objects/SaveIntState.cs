/*
 * Base component that keeps one integer per object in the saved dungeon state of the object's
 * scene, keyed by its UniqueId. It registers with the progress service when injected and
 * unregisters when destroyed. The service then drives LoadProgress and UpdateProgress. Subclasses
 * supply the value through the two virtual methods; the defaults apply nothing and save nothing.
 */
using Assets.CodeBase.Data;
using Data.Services;
using Infrastructure.Identifiers;
using Infrastructure.Progress;
using UnityEngine;
using Zenject;

namespace Gameplay.BehaviourModules.Objects
{
    [RequireComponent(typeof(UniqueId))]
    public class SaveIntState : Assets.CodeBase.View.Controllers.ControllerBase, ISavedProgress
    {
        UniqueId _uniqueId;
        IProgressService _progressService;

        [Inject]
        public void Construct(IProgressService progressService) 
        { 
            _progressService = progressService;

            // The id is looked up here rather than in Awake, so the load and save methods need
            // injection to have run first.
            _uniqueId = GetComponent<UniqueId>();

            _progressService.Register(this);
        }

        void OnDestroy() => _progressService.Unregister(this);

        protected virtual void SetStateValue(int currentHp)
        {

        }

        protected virtual int? GetStateValue()
        {
            return null;
        }

        public void LoadProgress(ProgressData progress)
        {
            var dungeonData = progress.DungeonData.GetDungeonState(gameObject.scene.name);

            // With no saved entry, SetStateValue is not called and the object keeps its scene
            // state.
            if (dungeonData.ObjectIntStates.TryGetValue(_uniqueId.Id, out int state))
                SetStateValue(state);
        }

        public void UpdateProgress(ProgressData progress)
        {
            int? state = GetStateValue();

            // A null state skips the write, so any value already stored under this id stays in the
            // progress data.
            if (state == null)
                return;

            var dungeonData = progress.DungeonData.GetDungeonState(gameObject.scene.name);

            dungeonData.ObjectIntStates[_uniqueId.Id] = (int)state;
        }
    }
}
