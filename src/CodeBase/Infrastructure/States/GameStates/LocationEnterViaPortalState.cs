/*
 * Variant of the location-entry state for arrival through a portal. It keeps every base-class step
 * and only overrides PlaceHero. The hero is placed at the location's town portal point when one is
 * present, otherwise at its start point, and the game is saved right after placement.
 */
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.MainCamera;
using CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using Data.Services;
using Infrastructure.Bootstrap;
using Infrastructure.EntitySerialization;
using Infrastructure.Injection;
using Infrastructure.Location;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using View.Controllers.Map;

namespace CodeBase.Infrastructure.States.GameStates
{
    public class LocationEnterViaPortalState : LocationEnterState
    {
        /// <summary>
        /// The same service is also passed to the base constructor. This class keeps its own
        /// reference for the save in PlaceHero.
        /// </summary>
        private ISaveGameService _saveGameService;

        public LocationEnterViaPortalState(
            GameStateMachine stateMachine,
            SceneReadyObserver sceneReadyObserver,
            LoadingCurtain loadingCurtain,
            IProgressService progressService,
            ISaveGameService saveGameService,
            IEntitySerializationService entitySerializationService,
            LazyResolve<HeroController> hero,
            LazyResolve<LocationContainer> location,
            LazyResolve<CameraController> cameras,
            LazyResolve<GearController> gear,
            LazyResolve<MapView> map,
            LazyResolve<LocationAnnouncement> locationAnnouncement,
            LocationRegister locationRegister,
            LoadScreenConfig loadScreenConfig)
            : base(
                stateMachine,
                sceneReadyObserver,
                loadingCurtain,
                progressService,
                entitySerializationService,
                hero,
                location,
                cameras,
                gear,
                map,
                locationAnnouncement,
                locationRegister,
                loadScreenConfig,
                saveGameService
            ) =>
            _saveGameService = saveGameService;

        protected override void PlaceHero()
        {
            // TownPortalPoint is tested as a bool. When it is false, the hero goes to StartPoint's
            // position instead. Location is lazily resolved, so reading Value here fetches the
            // current LocationContainer.
            PlaceHeroAt(Location.Value.TownPortalPoint 
                ? Location.Value.TownPortalPoint.HeroPosition.position
                : Location.Value.StartPoint.position);
            
            // Called after PlaceHeroAt so the save captures the position that was just set.
            _saveGameService.SaveAtCurrentPosition();
        }
    }
}
