/*
 * Configures the dependency-injection container for a gameplay location scene and then starts
 * play. Zenject first calls InstallBindings, which binds gameplay states, hero attack services and
 * states, scene objects, prefab-spawned services, cameras, the UI and menu roots, and the player.
 * Because the installer binds itself as IInitializable, Zenject later calls Initialize once the
 * container is built. Initialize hands the container to a series of LazyResolve holders, enters
 * PlayingState on the gameplay state machine and finally marks the scene ready. The container is
 * also given to the static Injected helper when installing starts and released when this component
 * is destroyed.
 */
using System;
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay.Cooldowns;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.MainCamera;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.CodeBase.View.Core.Parallax;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.ItemContainers;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.QuickBar;
using CodeBase.Gameplay.BehaviourModules.ParryIndication;
using CodeBase.Gameplay.Combat.HeroAttacks.Pools;
using CodeBase.Gameplay.Combat.HeroAttacks.Services;
using CodeBase.Gameplay.Combat.HeroAttacks.States;
using CodeBase.Gameplay.Combat.HeroAttacks.States.StateFactory;
using CodeBase.Gameplay.DeathTips;
using CodeBase.View.Controllers.Enemies.Death;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Items.FillWithGold;
using CodeBase.View.Controllers.Locations.Teleport;
using CodeBase.View.Controllers.Loot;
using CodeBase.View.Controllers.Profiles;
using CodeBase.View.Core.Tooltip;
using CodeBase.View.Fx.Overlay;
using CodeBase.View.UI.Cursor;
using CodeBase.View.UI.WindowService;
using Gameplay.Dungeon;
using Gameplay.GamePhysics;
using Infrastructure.Bootstrap;
using Infrastructure.Identifiers;
using Infrastructure.Injection;
using Infrastructure.States.GameplayStates;
using UnityEngine;
using View.Controllers.HoldingSkills;
using View.Controllers.ItemResolve;
using View.Controllers.Items;
using View.Controllers.Locations;
using View.Controllers.Loot;
using View.Controllers.Map;
using View.Controllers.StageDialogs;
using View.Controllers.StageDialogs.SpeechAudio;
using View.SceneText;
using View.TechArt.LowStatFx;
using View.UI.Cursor.Processors;
using View.UI.PlayerLines;
using Zenject;

namespace Infrastructure.Location
{
    public class LocationInstaller : MonoInstaller, IInitializable
    {
        /// <summary>
        /// Scene instances bound as they are through FromInstance in BindCameras; the
        /// CameraController's UICamera transform also parents the UI and menu roots.
        /// </summary>
        public CameraController Cameras;
        public ParallaxGrip ParallaxGrip;
        /// <summary>
        /// Apart from ClipSets and _sceneReadyObserver, the fields from here down are prefabs that
        /// the bindings below instantiate once each, mostly under a "Services" group object.
        /// </summary>
        public GameObject FxPrefab;
        public GameObject UIRootPrefab;
        public GameObject MenuRootPrefab;
        public Battle BattlePrefab;
        public EnemyPackController EnemyPackPrefab;
        public GameObject HeroPrefab;
        public CursorShield CursorShieldPrefab;
        public Blood BloodPrefab;
        public ResidueSpawner ResidueSpawnerPrefab;
        public LowStatPlayerFx LowStatPlayerFx;
        /// <summary>
        /// Optional: when it is left unassigned in the Inspector, InstallBindings skips the
        /// SpeechClipSetsContainer binding.
        /// </summary>
        public SpeechClipSetsContainer ClipSets;
        public ParryIndicator ParryIndicatorPrefab;
        /// <summary>
        /// Set by Construct through injection; Initialize calls MarkReady on it as its very last
        /// step.
        /// </summary>
        private SceneReadyObserver _sceneReadyObserver;
        public SideBloodSplatters SideBloodSplattersPrefab;
        /// <summary>
        /// Serialized although private so it can be assigned in the Inspector; it serves as the
        /// prefab for the ForegroundOutline service.
        /// </summary>
        [SerializeField] private ForegroundOutline _foregroundOutline;

        /// <summary>
        /// BindUIRoot binds every type here to a component of one shared UIRoot prefab instance, so
        /// that prefab has to carry a component of each type. The property builds a new array on
        /// each read.
        /// </summary>
        private Type[] RootUITypes => new Type[]
        {
            typeof(UIRoot),
            typeof(WindowService),
            typeof(HudContainer),
            typeof(SceneTextMaker),
            typeof(GearController),
            typeof(Inventory),
            typeof(GenericInventory),
            typeof(QuestInventory),
            typeof(MapView),
            typeof(MapBuilder),
            typeof(CodeBase.View.Controllers.Items.DropArea.DropArea),
            typeof(ItemGameCache),
            typeof(Tooltips),
            typeof(Selected),
            typeof(ItemResolveController),
            typeof(LadderBlackout),
            typeof(Assets.CodeBase.View.UI.Cursor),
            typeof(CombatCursorProcessor),
            typeof(LocationAnnouncement),
            typeof(QuickBarController),
            typeof(MenuController),
            typeof(LootController),
            typeof(View.Controllers.Items.Trade.TradeWindow),
            typeof(FillWithGoldWindow),
            typeof(PlayerLinesDialog),
            typeof(View.Controllers.Items.Trade.ConstrainedInventoryView)
        };
        
        /// <summary>
        /// Zenject calls this when it injects the installer; Initialize depends on the field it
        /// sets.
        /// </summary>
        [Inject]
        private void Construct(SceneReadyObserver sceneReadyObserver) =>
            _sceneReadyObserver = sceneReadyObserver;
        
        /// <summary>
        /// Runs after the container is built, because InstallBindings registered this installer as
        /// IInitializable. Every LazyResolve holder gets the container before the state machine
        /// enters PlayingState, and MarkReady comes only after that state is entered.
        /// </summary>
        public void Initialize()
        {
            Container.Resolve<LazyResolve<HeroController>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<SceneTextMaker>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<Assets.CodeBase.View.Controllers.MainCamera.CameraController>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<Assets.CodeBase.View.Controllers.Locations.LocationContainer>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<GearController>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<GameplayStateMachine>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<IFxService>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<IHeroAttackService>>()
                .With(Container);
                 
            Container.Resolve<LazyResolve<MapView>>()
                .With(Container);

            Container.Resolve<LazyResolve<LocationAnnouncement>>()
                .With(Container);

            Container.Resolve<LazyResolve<ICooldownArbiter>>()
                .With(Container);

            Container.Resolve<LazyResolve<ICollisionRegistry>>()
                .With(Container);

            Container.Resolve<LazyResolve<Assets.CodeBase.Gameplay.Player>>()
                .With(Container);

            Container.Resolve<LazyResolve<Inventory>>()
                .With(Container);

            Container.Resolve<LazyResolve<IItemResolveDisplay>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<EnemyPackController>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<HudContainer>>()
                .With(Container);

            Container.Resolve<LazyResolve<ParryIndicator>>()
                .With(Container);
            
            Container.Resolve<LazyResolve<SideBloodSplatters>>()
                .With(Container);

            Container.Resolve<LazyResolve<IMoveSetPools>>()
                .With(Container);

            Container.Resolve<LazyResolve<MenuController>>()
                .With(Container);
            
            // GameplayStateMachine is AsSingle without NonLazy, so this resolve creates it if
            // nothing has requested it yet.
            Container.Resolve<GameplayStateMachine>()
                .Enter<PlayingState>();

            _sceneReadyObserver.MarkReady();
        }

        /// <summary>
        /// Zenject mostly ignores binding order, with two exceptions here. BindCameras must come
        /// before BindUIRoot, which resolves CameraController during install. BindPlayerInstance
        /// injects into an existing object and runs after every other binding.
        /// </summary>
        public override void InstallBindings()
        {
            // Paired with ReleaseContainer in OnDestroy, so the static Injected helper holds this
            // container for the lifetime of this installer.
            Injected.UseContainer(Container);
            
            // Registers this installer under its interfaces, notably IInitializable, which is how
            // Zenject comes to call Initialize.
            Container.BindInterfacesTo<LocationInstaller>().FromInstance(this);

            InstallGameplayStates(Container);
            
            // NonLazy creates Game at container startup rather than waiting for a first request.
            Container.BindInterfacesAndSelfTo<Game>().AsSingle().NonLazy();
            
            Container.Bind<GameplayStateFactory>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<GameplayStateMachine>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<CooldownArbiter>().AsSingle();
            
            // Looks up an existing LocationContainer component in the scene hierarchy instead of
            // creating one.
            Container.Bind<LocationContainer>().FromComponentInHierarchy().AsSingle();
            
            Container.BindInterfacesAndSelfTo<ActiveRoomWatcher>().AsSingle();

            Container.Bind<DoorRegistry>().AsSingle();
            
            // Binds every Room component found in the scene under each of its interfaces, so
            // injecting a list of one of those interfaces yields all rooms. AsCached keeps the
            // lookup result.
            Container.BindInterfacesTo<Room>().FromComponentsInHierarchy().AsCached();

            // Unity's object-to-bool conversion is false for an unassigned or destroyed reference,
            // so the speech clip binding exists only when ClipSets is set.
            if (ClipSets)
                Container.BindInterfacesAndSelfTo<SpeechClipSetsContainer>().FromInstance(ClipSets).AsSingle();
            
            BindHeroAttackServices();
            
            BindCoreObjects();

            BindCameras();

            BindUIRoot();
            
            Container.BindInterfacesAndSelfTo<RingSlotsViewService>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<EnemyDeathService>().AsSingle();
            
            Container.BindInterfacesAndSelfTo<TownPortalService>().AsSingle();
            
            Container.Bind<DeathTipsService>().AsSingle();

            BindPlayerInstance();
        }

        /// <summary>
        /// Each gameplay state is a lazy single instance: it is created on first request and reused
        /// afterwards.
        /// </summary>
        private static void InstallGameplayStates(DiContainer container)
        {
            container.Bind<PlayingState>().AsSingle();
            
            container.Bind<PauseMenuState>().AsSingle();
            
            container.Bind<SettingsMenuState>().AsSingle();
            
            container.Bind<InventoryState>().AsSingle();
            
            container.Bind<GearState>().AsSingle();
            
            container.Bind<DeadState>().AsSingle();
            
            container.Bind<DialogState>().AsSingle();
            
            container.Bind<MapState>().AsSingle();
            
            container.Bind<TradeState>().AsSingle();

            container.Bind<FillingGoldState>().AsSingle();

            container.Bind<LootingState>().AsSingle();

            container.Bind<SavePointState>().AsSingle();

            container.Bind<ConstrainedContainerState>().AsSingle();
        }

        /// <summary>
        /// Player.Get supplies an object the container did not create, so Inject fills its
        /// dependencies before binding. FromInstance then makes that same object what both Player
        /// and its interfaces resolve to.
        /// </summary>
        private void BindPlayerInstance()
        {
            Assets.CodeBase.Gameplay.Player instance = Assets.CodeBase.Gameplay.Player.Get;
            
            Container.Inject(instance);
            
            Container
                .BindInterfacesAndSelfTo<Assets.CodeBase.Gameplay.Player>()
                .FromInstance(instance)
                .AsSingle();
        }

        private void BindCoreObjects()
        {
            // GameFx comes from a component on a new FxPrefab instance placed under a "Services"
            // group object, and NonLazy spawns it at startup. Only IFxService is bound here, not
            // GameFx itself.
            Container.Bind<IFxService>()
                .To<GameFx>()
                .FromComponentInNewPrefab(FxPrefab)
                .UnderTransformGroup("Services"
                ).AsSingle()
                .NonLazy();

            BindBattleService();
            
            // The EnemyPackController prefab instance is spawned at startup but, unlike its
            // neighbours, is not grouped under "Services".
            Container.Bind<EnemyPackController>()
                .FromComponentInNewPrefab(EnemyPackPrefab)
                .AsSingle()
                .NonLazy();

            Container.Bind<Blood>()
                .FromComponentInNewPrefab(BloodPrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            Container.Bind<CursorShield>()
                .FromComponentInNewPrefab(CursorShieldPrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();
            
            Container.Bind<ResidueSpawner>()
                .FromComponentInNewPrefab(ResidueSpawnerPrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();
            
            Container.Bind<ParryIndicator>()
                .FromComponentInNewPrefab(ParryIndicatorPrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            // These watcher and timer services are plain classes that NonLazy creates at startup,
            // so they exist even if nothing asks for them.
            Container.BindInterfacesAndSelfTo<GoldWatcherService>()
                .AsSingle()
                .NonLazy();

            Container.BindInterfacesAndSelfTo<ItemLootWatcherService>()
                .AsSingle()
                .NonLazy();

            Container.BindInterfacesAndSelfTo<LootMessageTimer>()
                .AsSingle()
                .NonLazy();

            Container.BindInterfacesAndSelfTo<DialogActorWatcherService>()
                .AsSingle()
                .NonLazy();

            Container.Bind<ICollisionRegistry>()
                .To<CollisionRegistry>()
                .AsSingle()
                .NonLazy();

            Container.BindInterfacesAndSelfTo<PlayedTimeCounter>()
                .AsSingle()
                .NonLazy();

            // Exposes the ItemResolveController from the UI root under its interfaces. FromResolve
            // looks up that concrete binding at resolve time, so BindUIRoot can run after this
            // method.
            Container
                .BindInterfacesTo<ItemResolveController>()
                .FromResolve();

            BindHero();

            Container.Bind<LowStatPlayerFx>()
                .FromComponentInNewPrefab(LowStatPlayerFx)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            Container.Bind<SideBloodSplatters>()
                .FromComponentInNewPrefab(SideBloodSplattersPrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            Container.Bind<ForegroundOutline>()
                .FromComponentInNewPrefab(_foregroundOutline)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            Container.BindInterfacesAndSelfTo<GameIdentifiers>()
                .AsSingle()
                .NonLazy();
            
            // Without NonLazy, CursorGraphicsService is created only when it is first requested.
            Container.BindInterfacesAndSelfTo<CursorGraphicsService>()
                .AsSingle();
        }
        
        /// <summary>
        /// HeroController and ImpDialogController both come from components on one HeroPrefab
        /// instance, which NonLazy spawns at startup.
        /// </summary>
        private void BindHero()
        {
            Container.Bind<HeroController, ImpDialogController>()
                .FromComponentsInNewPrefab(HeroPrefab)
                .AsSingle()
                .NonLazy();
        }

        /// <summary>
        /// The first binding spawns the Battle prefab once. The second maps Battle's interfaces
        /// onto that same instance through FromResolve, so concrete and interface lookups share it.
        /// </summary>
        private void BindBattleService()
        {
            Container.Bind<Battle>()
                .FromComponentInNewPrefab(BattlePrefab)
                .UnderTransformGroup("Services")
                .AsSingle()
                .NonLazy();

            Container
                .BindInterfacesTo<Battle>()
                .FromResolve();
        }
        
        /// <summary>
        /// Both are scene objects supplied through fields; binding interfaces and self means the
        /// concrete type and its interfaces all resolve to the given instance.
        /// </summary>
        private void BindCameras()
        {
            Container.BindInterfacesAndSelfTo<CameraController>().FromInstance(Cameras);
            
            Container.BindInterfacesAndSelfTo<ParallaxGrip>().FromInstance(ParallaxGrip);
        }

        private void BindUIRoot()
        {
            // Resolving during install works only because BindCameras has already bound the
            // CameraController instance. The UI camera's transform then parents both roots, so
            // they follow that camera.
            Transform cameraTransform = Container.Resolve<CameraController>().UICamera.transform;
            
            // With AsSingle and one prefab, all RootUITypes come from the same UIRoot instance
            // rather than one instance per type.
            Container.Bind(RootUITypes)
                .FromComponentInNewPrefab(UIRootPrefab)
                .WithGameObjectName("UIRoot")
                .UnderTransform(cameraTransform)
                .AsSingle();

            Container.Bind<MenuRoot>()
                .FromComponentInNewPrefab(MenuRootPrefab)
                .WithGameObjectName("MenuRoot")
                .UnderTransform(cameraTransform)
                .AsSingle();
            
            // These FromResolve lines add interface bindings for types already bound concretely
            // above, so interface and concrete lookups return the same objects.
            Container
                .BindInterfacesTo<UIRoot>()
                .FromResolve();
            
            Container
                .BindInterfacesTo<MenuRoot>()
                .FromResolve();
            
            Container
                .BindInterfacesTo<WindowService>()
                .FromResolve();
            
            Container
                .BindInterfacesTo<GenericInventory>()
                .FromResolve();
            
            Container
                .BindInterfacesTo<QuestInventory>()
                .FromResolve();
        }
        
        private void BindHeroAttackServices()
        {
            Container.BindInterfacesAndSelfTo<HeroAttackService>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<MoveSetProvider>()
                .AsSingle();

            Container.Bind<IAttackInput>()
                .To<AttackInput>()
                .AsSingle();
            
            Container.BindInterfacesAndSelfTo<HeroAttackStateMachine>()
                .AsSingle();
            
            Container.Bind<HeroAttackStateFactory>()
                .AsSingle();
            
            // MemoryPoolSettings(1, 10) gives an initial pool size of 1 and a maximum size of 10;
            // ImpactPool below uses the same limits.
            Container.BindInterfacesAndSelfTo<MoveConductorPool>()
                .AsSingle()
                .WithArguments(new MemoryPoolSettings(1, 10));
            
            Container.BindInterfacesAndSelfTo<ImpactPool>()
                .AsSingle()
                .WithArguments(new MemoryPoolSettings(1, 10));
                
            // Transient: every consumer gets its own MoveStateTimer.
            Container.Bind<MoveStateTimer>()
                .AsTransient();
            
            Container.BindInterfacesAndSelfTo<TimedHintService>()
                .AsSingle();
            
            Container.Bind<IMoveSetPools>()
                .To<MoveSetPools>()
                .AsSingle();
                            
            BindAttackStates();
        }

        /// <summary>
        /// IdleState, WaitingNextNodeState and CheckFastAttackContinuesState are shared single
        /// instances. Every other attack state is transient, so each resolve builds a new object.
        /// </summary>
        private void BindAttackStates()
        {
            Container.Bind<IdleState>()
                .AsSingle();
            
            Container.Bind<ChargingState>()
                .AsTransient();
            
            Container.Bind<PlayingChargedMoveState>()
                .AsTransient();
            
            Container.Bind<PlayingFastMoveState>()
                .AsTransient();

            Container.Bind<PlayingSpecialMoveState>()
                .AsTransient();

            Container.Bind<PlayingRiposteState>()
                .AsTransient();
            
            Container.Bind<WaitingNextNodeState>()
                .AsSingle();

            Container.Bind<CheckTimedFastAttackInputState>()
                .AsTransient();
            
            Container.Bind<CheckRequiredPauseConditionState>()
                .AsTransient();
            
            Container.Bind<CheckFastAttackContinuesState>()
                .AsSingle();
        }
      
        /// <summary>
        /// Undoes the Injected.UseContainer call from InstallBindings when this installer's
        /// GameObject is destroyed, for example on scene unload.
        /// </summary>
        private void OnDestroy()
        {
            Injected.ReleaseContainer();
        }
    }
}
