/*
 * Prepares a freshly loaded location before gameplay starts. Enter shows the curtain and waits for
 * the scene to report ready. It then runs a fixed promise chain: hand saved progress to its
 * readers, place the hero, warp the camera to it, refresh gear and its skills, build the map,
 * restore preserved entity data, reset static pointer-over flags and switch to LocationLoopState.
 * Exit announces the location if it differs from the last one registered, then registers it and
 * hides the curtain.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Constants;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Common.PlayerInput;
using Assets.CodeBase.Common.Strings;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Daycycle;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Items;
using Assets.CodeBase.Gameplay.Locations;
using Assets.CodeBase.Gameplay.Skills;
using Assets.CodeBase.Graphics.Underlandings;
using Infrastructure.EntitySerialization;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.EffectApplierId;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.ItemContainers;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.Menus.DamageOverview;
using Assets.CodeBase.View.Controllers.Menus.ItemsOverview;
using Assets.CodeBase.View.Controllers.Menus.Map;
using Assets.CodeBase.View.Controllers.Menus.PowersOverview;
using Assets.CodeBase.View.Controllers.Menus.QuickMenus;
using View.Controllers.Menus.StatsOverview;
using Assets.CodeBase.View.Controllers.Menus.Systems;
using View.Controllers.Menus.Systems.BestiaryOverview;
using Assets.CodeBase.View.Controllers.Menus.Systems.Demiurge;
using Assets.CodeBase.View.Controllers.Menus.SystemsBar;
using Assets.CodeBase.View.Controllers.Shards;
using Assets.CodeBase.View.Controllers.Tutorial;
using Assets.CodeBase.View.Controllers.Hunts;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.Quests;
using Assets.CodeBase.View.Fx.Pool;
using Assets.CodeBase.View.Graphics.Lightning;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.VisualRaycast;
using Infrastructure.Injection;
using Data.Services;
using Gameplay;
using Infrastructure.Bootstrap;
using Infrastructure.Location;
using Sound;
using View.Controllers.Map;
using Assets.Plugins.States;
using CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using UnityEngine;
using Zenject;
using View.Controllers.DropShadowController;
using View.Controllers.Menus.Systems.Treatises;
using View.Controllers.Menus.Systems.Upgrades;
using View.Hotbar;
using View.MapTreasure;
using View.TechArt.Underlandings;

namespace Infrastructure.States.GameStates
{
    public class LocationEnterState : IPayloadedState<LoadSceneConfig>, IExitable, IGameState
    {
        private readonly GameStateMachine _stateMachine;
        private readonly SceneReadyObserver _sceneReadyObserver;
        private readonly IProgressService _progressService;
        private readonly IEntitySerializationService _entitySerializationService;
        private readonly ISaveGameService _saveGameService;
        /// <summary>
        /// The LazyResolve fields are dereferenced through .Value only in steps that run after
        /// WaitReady resolves, or from Exit.
        /// </summary>
        private readonly LazyResolve<HeroController> _hero;
        private readonly LazyResolve<CameraController> _cameras;
        private readonly LoadingCurtain _loadingCurtain;
        private readonly LazyResolve<GearController> _gear;
        private readonly LazyResolve<MapView> _map;
        private readonly LazyResolve<LocationAnnouncement> _locationAnnouncement;
        private readonly LocationRegister _locationRegister;
        /// <summary>
        /// Not readonly because each Enter sets it; PlaceHero reads it later in the promise chain.
        /// </summary>
        private LoadSceneConfig _loadSceneConfig;
        /// <summary>
        /// Protected, like virtual PlaceHero and protected PlaceHeroAt, so a derived state can use
        /// the loaded location when it chooses where the hero goes.
        /// </summary>
        protected readonly LazyResolve<LocationContainer> Location;
        private readonly LoadScreenConfig _loadScreenConfig;

        public LocationEnterState(
            GameStateMachine stateMachine,
            SceneReadyObserver sceneReadyObserver,
            LoadingCurtain loadingCurtain,
            IProgressService progressService,
            IEntitySerializationService entitySerializationService,
            LazyResolve<HeroController> hero,
            LazyResolve<LocationContainer> location,
            LazyResolve<CameraController> cameras,
            LazyResolve<GearController> gear,
            LazyResolve<MapView> map,
            LazyResolve<LocationAnnouncement> locationAnnouncement,
            LocationRegister locationRegister,
            LoadScreenConfig loadScreenConfig, 
            ISaveGameService saveGameService)
        {
            _loadScreenConfig = loadScreenConfig;
            _locationRegister = locationRegister;
            _locationAnnouncement = locationAnnouncement;
            _map = map;
            _gear = gear;
            _loadingCurtain = loadingCurtain;

            _stateMachine = stateMachine;
            _sceneReadyObserver = sceneReadyObserver;
            _progressService = progressService;
            _entitySerializationService = entitySerializationService;
            _hero = hero;
            _cameras = cameras;
            _saveGameService = saveGameService;
            Location = location;
        }

        public void Enter(LoadSceneConfig loadSceneConfig)
        {
            _loadSceneConfig = loadSceneConfig;
            ShowCurtain(loadSceneConfig);

            // Order matters here. Progress is distributed before the hero is placed, the camera
            // warps only after the hero has its position, and LocationLoopState is entered last.
            // An exception in any step rejects the chain and skips every later step, including
            // that state switch.
            _sceneReadyObserver
                .WaitReady()
                .Then(InformProgressReaders)
                .Then(PlaceHero)
                .Then(WarpCamera)
                .Then(RefreshGear)
                .Then(BuildMap)
                .Then(RefreshEffects)
                .Then(ClearCursorOverFlags)
                .Done(EnterLocationLoop);
        }

        public void Exit()
        {
            // Announcing must come before Register. AnnounceLocation compares the current location
            // with LastLocation, so registering first would make them equal and suppress the
            // announcement.
            AnnounceLocation();
            _locationRegister.Register(Location.Value.Data);
            _loadingCurtain.Hide();
        }

        protected virtual void PlaceHero()
        {
            PositionOnLevel level = _loadSceneConfig.PositionOnLevel;

            // The saved position is used only if it is present and LocationName equals the target
            // level. If the position is null, or the target is level A but the loaded location is
            // named B, the hero goes to StartPoint instead.
            if (level.Position != null && Location.Value.LocationName == level.Level)
            {
                var position = level.Position.AsUnityVector();
                PlaceHeroAt(position);
            }
            else
            {
                Vector3 position = Location.Value.StartPoint.position;
                PlaceHeroAt(position);
            }

            // When FromBackTownPortal is set, the game is saved right after placement, so the save
            // records the hero's new position.
            if (_loadSceneConfig.FromBackTownPortal)
                _saveGameService.SaveAtCurrentPosition();
        }

        protected void PlaceHeroAt(Vector3 point)
        {
            // Only point.x and point.y are passed on; point.z is ignored.
            _hero.Value.transform.WorldX(point.x).WorldY(point.y);
        }

        private void WarpCamera() => _cameras.Value.WarpToHero();

        private void RefreshGear()
        {
            GearController gearController = _gear.Value;
            
            // Ring skills are refreshed only for slots that hold an item. Slots, the dodge spell
            // and the holding skill are then refreshed once for the whole gear.
            foreach (var slotController in gearController.SlotControllers)
            {
                if (slotController.Slot.Item != null)
                {
                    gearController.RefreshRingSkills(slotController.Slot, false);
                }
            }
            
            gearController.RefreshSlots();
            gearController.RefreshDodgeSpell();
            gearController.RefreshHoldingSkill();
            // Raises a bonus display refresh request by setting the flag on a newly created empty
            // item entity.
            CreateItemEntity.Empty().isBonusDisplayRefreshRequest = true;
        }

        private void BuildMap() => _map.Value.BuildMap();

        private void RefreshEffects()
        {
            // Makes sure the environment producer exists, then restores the entity data that
            // LocationLoopState.Exit saved with PreserveEffectData.
            EnvironmentProducer.Instance.EnsureExists();
            _entitySerializationService.HydrateFromPreserved();
        }

        private void AnnounceLocation()
        {
            // Announces the first location ever registered, or any location that differs from the
            // last one; re-entering the same location stays silent.
            if (_locationRegister.NothingRegisteredYet || _locationRegister.LastLocation != Location.Value.Data)
                _locationAnnouncement.Value.Announce();
        }

        private void ShowCurtain(LoadSceneConfig loadSceneConfig)
        {
            if (loadSceneConfig.FromProgressLoad)
                _loadingCurtain.ShowDefault();
            else
                _loadingCurtain.Show(_loadScreenConfig.GetLoadingScreen(loadSceneConfig.PositionOnLevel.Level));
        }

        private void EnterLocationLoop() => _stateMachine.Enter<LocationLoopState>();
        /// <summary>
        /// Pushes progress to the readers registered with the progress service, such as those that
        /// ProgressPieceRegistrar registers in its Start.
        /// </summary>
        private void InformProgressReaders() => _progressService.DistributeProgress();
        private void ClearCursorOverFlags()
        {
            // Both are static flags, so they keep their value across scene loads unless they are
            // reset here.
            Assets.CodeBase.View.Controllers.Locations.Lock.HasPointerOver = false;
            LootContainerController.HasPointerOver = false;
        }
    }
}
