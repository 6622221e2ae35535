/*
 * Keeps the dialog actors in a location in step with saved progress. Actors register as they
 * appear, and each one's dead, hidden or visible state is read from and written to the dungeon
 * state stored under the location's name. Registration and loading may come in either order: an
 * actor registered after LoadProgress gets its state at once, and one registered before gets it
 * when LoadProgress runs.
 */
using System.Collections.Generic;
using Assets.CodeBase.Data;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Data.Services;
using Infrastructure.Progress;
using Zenject;

namespace View.Controllers.StageDialogs
{
    public class DialogActorWatcherService : IInitializable, ISavedProgress
    {
        private readonly IProgressService _progressService;
        private readonly LocationContainer _location;

        /// <summary>
        /// Set by the first LoadProgress and never cleared; _progress keeps that data for late
        /// registrations.
        /// </summary>
        private bool _loaded;
        private ProgressData _progress;
        
        private readonly List<ActorInfo> _actorInfos = new List<ActorInfo>();

        public DialogActorWatcherService(LocationContainer location, IProgressService progressService)
        {
            _location = location;
            _progressService = progressService;
        }

        public void Initialize()
        {
            _progressService.Register(this);
        }

        public void Register(DialogActorController actor)
        {
            var actorInfo = new ActorInfo
            {
                Actor = actor,
                Id = actor.Id.Id,
                CanDie = actor.MinionController != null
            };
            _actorInfos.Add(actorInfo);

            if (_loaded)
            {
                LoadActorState(_progress.DungeonData.GetDungeonState(_location.LocationName), actorInfo);
            }
        }

        public void LoadProgress(ProgressData progress)
        {
            _loaded = true;
            _progress = progress;
            
            var dungeonData = progress.DungeonData.GetDungeonState(_location.LocationName);
            foreach (var actorInfo in _actorInfos)
            {
                LoadActorState(dungeonData, actorInfo);
            }
        }

        private static void LoadActorState(DungeonState dungeonData, ActorInfo actorInfo)
        {
            // An actor with no saved entry keeps its current state.
            if (!dungeonData.ActorStates.TryGetValue(actorInfo.Id, out var state))
                return;
            
            if (state == DialogActorState.Dead)
                actorInfo.Actor.SetDead();
            else
                actorInfo.Actor.SetVisibility(state == DialogActorState.Visible, false);
        }

        public void UpdateProgress(ProgressData progress)
        {
            // A missing actor or a missing minion controller also counts as dead.
            bool Died(ActorInfo actorInfo)
            {
                return actorInfo.Actor == null ||
                       actorInfo.Actor.MinionController == null ||
                       actorInfo.Actor.MinionController.Monster.IsDead;
            }
            
            var dungeonData = progress.DungeonData.GetDungeonState(_location.LocationName);
            foreach (var actorInfo in _actorInfos)
            {
                // Dead outranks Hidden. Entries are keyed by id, so actors sharing an id overwrite
                // each other and the last one in registration order wins.
                var state = actorInfo.CanDie && Died(actorInfo) ? DialogActorState.Dead 
                    : actorInfo.Actor.Hidden ? DialogActorState.Hidden : DialogActorState.Visible;
                dungeonData.ActorStates[actorInfo.Id] = state;
            }
        }
        
        private class ActorInfo
        {
            public DialogActorController Actor;
            public string Id;
            public bool CanDie;
        }
    }
}
