/*
 * Registers the game's global services, game states, Entitas contexts, configs and prefab-based
 * services with Zenject, then starts the game. InstallBindings only declares bindings. The
 * installer also binds itself as IInitializable, so Zenject calls Initialize once the container is
 * built; Initialize fixes the thread's decimal separator and enters BootstrapState through the
 * resolved GameStateMachine. The serialized fields hold the prefabs and config assets that the
 * bind methods instantiate or register, so the bindings that use them expect them to be assigned
 * in the inspector. NonLazy bindings are created when the container is built, and the rest are
 * created on first request.
 */
using Assets.CodeBase.Gameplay.MechanicObjects;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.Presenter;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Character;
using Assets.CodeBase.View.Controllers.Enemies;
using Assets.CodeBase.View.Controllers.Factory;
using Assets.CodeBase.View.UI;
using Assets.CodeBase.View.UI.Background;
using CodeBase;
using CodeBase.Common.Entities;
using Common.EntityIndices;
using CodeBase.Data.Migration;
using CodeBase.Data.Services;
using CodeBase.Gameplay;
using CodeBase.Gameplay.Achievements.Systems;
using CodeBase.Gameplay.GamePhysics;
using CodeBase.Gameplay.LocationMechanics.SecretAreas.Progress;
using Gameplay.Managers.Loot;
using CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.Mechanics.GoldenPouring;
using CodeBase.Gameplay.Mechanics.Items.Durability;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using CodeBase.Infrastructure.EntitySerialization;
using CodeBase.Infrastructure.EntitySerialization.EntityControllers;
using CodeBase.Infrastructure.GogGalaxy;
using CodeBase.Infrastructure.Location;
using CodeBase.Infrastructure.Resolutions;
using CodeBase.Infrastructure.States.GameStates;
using CodeBase.Infrastructure.Steam;
using CodeBase.Infrastructure.Tests;
using CodeBase.Settings;
using CodeBase.Sound;
using CodeBase.StaticData.Data;
using CodeBase.View.Controllers;
using View.Controllers.Items.Trade;
using CodeBase.View.Controllers.Quests;
using View.Controllers.Settings;
using CodeBase.View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using View.TechArt.PostProcessing.Daze;
using View.TechArt.PostProcessing.Ripple;
using View.TechArt.PostProcessing.VolumetricLight;
using CodeBase.View.TechArt.WarmUlp;
using CodeBase.View.UI.WindowService;
using Data.Ordinaries;
using Data.Services;
using Data.Stats;
using Entitas;
using Gameplay.Bosses.AbilityScenarios.Sequences;
using Gameplay.Bosses.Factories;
using Gameplay.GamePhysics;
using Gameplay.Heroes;
using Gameplay.Heroes.AbilityScenarios;
using Gameplay.LevelMechanics.Restart;
using Gameplay.LevelMechanics.Spike;
using Gameplay.LevelMechanics.Torch;
using Gameplay.Managers.AI;
using Gameplay.Managers.AI.States;
using Gameplay.Managers.BossEntrance;
using Gameplay.Managers.Death;
using Gameplay.Managers.Heal;
using Gameplay.Managers.Heal.Bottle;
using Gameplay.Managers.Intro;
using Gameplay.Managers.MagicMine;
using Gameplay.Managers.Stamina;
using Gameplay.Managers.Stamina.DrainEffect;
using Gameplay.Mechanics.Items.Durability;
using Gameplay.Mechanics.Projectiles.Parabola;
using Gameplay.Mechanics.Projectiles.PlayerArrows;
using Gameplay.Projectiles.RotatedParticle;
using Infrastructure.Bootstrap;
using Infrastructure.EntitySerialization;
using Infrastructure.EntitySerialization.EntityControllers;
using Infrastructure.FSM;
using Infrastructure.Injection;
using Infrastructure.Injection.Systems;
using Infrastructure.InputService;
using Infrastructure.Location;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Infrastructure.TimeService;
using Mechanics.PlayerBehaviour;
using RSG;
using Sound;
using States.GameStates;
using StaticData.Data;
using UnityEngine;
using View.Components.Animation;
using View.Controllers.Character.PlayerStateMachine;
using View.Controllers.Character.PlayerStateMachine.BehaviourState;
using View.Controllers.Factory.Goals;
using View.Controllers.Factory.WorldUI;
using View.Controllers.Grounds;
using View.Controllers.Grounds.Water;
using View.Controllers.Items.Hit;
using View.Controllers.Items.PotionBottle;
using View.Controllers.Items.ThrowingKnife;
using View.Controllers.Items.UI;
using View.Controllers.Portal;
using View.Controllers.Projectiles;
using View.Controllers.Rules;
using View.Controllers.Rules.Input;
using View.TechArt.PostProcessing;
using View.UI;
using Zenject;

namespace Infrastructure.Bootstrap
{
    /// <summary>
    /// Being a MonoBehaviour that implements ICoroutineRunner and IInitializable, this object is
    /// exposed under both interfaces by the first binding in InstallBindings.
    /// </summary>
    public class BootstrapInstaller : MonoInstaller
        , ICoroutineRunner, IInitializable
    {
        /// <summary>
        /// Each prefab below is instantiated by its FromComponentInNewPrefab binding and parented
        /// under the Services group, so the bound component type must be present on the prefab.
        /// </summary>
        [Header("Prefabs")]
        public SoundDirector SoundServicePrefab;
        public MusicService MusicServicePrefab;
        public AmbientService AmbientServicePrefab;
        public SoundVolumeService SoundVolumeServicePrefab;
        public InputService.InputService InputServicePrefab;
        public LoadingCurtain LoadingCurtain;
        /// <summary>
        /// Held as a plain GameObject because consumers receive it as IBlackout, which means the
        /// prefab must carry a component implementing that interface.
        /// </summary>
        public GameObject OuterBlackout;
        public Pillarbox Pillarbox;
        public PostProcessServices PostProcessPrefab;
        
        /// <summary>
        /// Config assets registered in BindConfigs; DurabilityPriceList is the one that is
        /// instantiated as a prefab rather than bound as an instance.
        /// </summary>
        [Header("Others")]
        public HeroStaminaConfig HeroStaminaConfig;
        public PrimaryStatsConfig PrimaryStatsConfig;
        public DurabilityPriceList DurabilityPriceList;
        public WeaponScalingDmgStatConfig WeaponScalingDmgStatConfig;
        public StatusEffectIconsConfig StatusEffectIconsConfig;
        public LoadScreenConfig LoadScreenConfig;
        /// <summary>
        /// Passed to the WarmUpShadersService constructor in BindWarpUpService.
        /// </summary>
        public ShaderVariantCollection WarmUpShaderVariantCollection;
        
        
        
        public override void InstallBindings()
        {
            // Exposes this object under its interfaces, notably IInitializable, so Zenject calls
            // Initialize after every binding is installed and the container is built.
            Container.BindInterfacesTo<BootstrapInstaller>().FromInstance(this);
            
            // SceneReadyObserver is single, so the code that marks a load and the code that waits
            // on it share one observer and therefore one promise.
            Container.Bind<PlayTestSceneLoader>().AsSingle();
            Container.Bind<SceneLoader>().AsSingle();
            Container.Bind<SceneReadyObserver>().AsSingle();


            BindWarpUpService();
            
            BindFactories();
            // Consumers can inject either the machine or its interfaces and get the same single
            // instance; Initialize resolves it by its concrete type.
            Container.BindInterfacesAndSelfTo<GameStateMachine>().AsSingle();
            BindGameStates();
            BindContexts();
            BindEntityIndicesBuilders();
            BindServices();
            BindMigrations();
            BindMonoServices();
            // Open generic binding, so each LazyResolve<T> that is requested is built from this
            // one registration.
            Container.BindInterfacesAndSelfTo(typeof(LazyResolve<>)).AsSingle();
            BindConfigs();
            
            // RSG raises this static event for rejected promises that no handler catches; the
            // handler logs them with message and stack trace.
            Promise.UnhandledException += LogPromiseException;
        }

        private void BindWarpUpService()
        {
            // Constructed with new instead of by the container because its constructor takes the
            // inspector-assigned shader collection. NonLazy makes it exist at startup even if
            // nothing injects it.
            Container
                .Bind<WarmUpShadersService>()
                .FromInstance(new WarmUpShadersService(WarmUpShaderVariantCollection))
                .AsSingle().NonLazy();
        }
        
        private void BindContexts()
        {
            // Every binding here uses Contexts.sharedInstance, so code that injects a context and
            // code that reads the static instance see the same entities.
            Container.BindInstance(Contexts.sharedInstance);
            Container.BindInstance(Contexts.sharedInstance.game);
            Container.BindInstance(Contexts.sharedInstance.boss);
            Container.BindInstance(Contexts.sharedInstance.tutorial);
            Container.BindInstance(Contexts.sharedInstance.attack);
            Container.BindInstance(Contexts.sharedInstance.affection);
            Container.BindInstance(Contexts.sharedInstance.item);
            Container.BindInstance(Contexts.sharedInstance.effect);
            // The same context objects are bound again under IContext<TEntity>, so generic code
            // can depend on the entity type alone.
            Container.Bind<IContext<GameEntity>>().FromInstance(Contexts.sharedInstance.game).AsSingle();
            Container.Bind<IContext<BossEntity>>().FromInstance(Contexts.sharedInstance.boss).AsSingle();
            Container.Bind<IContext<TutorialEntity>>().FromInstance(Contexts.sharedInstance.tutorial).AsSingle();
            Container.Bind<IContext<AttackEntity>>().FromInstance(Contexts.sharedInstance.attack).AsSingle();
            Container.Bind<IContext<AffectionEntity>>().FromInstance(Contexts.sharedInstance.affection).AsSingle();
            Container.Bind<IContext<ItemEntity>>().FromInstance(Contexts.sharedInstance.item).AsSingle();
            Container.Bind<IContext<EffectEntity>>().FromInstance(Contexts.sharedInstance.effect).AsSingle();
            // NonLazy, so the cleaner is created at startup before anything injects it.
            Container.Bind<IEntityContextCleaner>().To<EntityContextCleaner>().AsSingle().NonLazy();
        }

        private void BindEntityIndicesBuilders()
        {
            Container.BindInterfacesAndSelfTo<GameEntityIndices>().AsSingle();
            Container.BindInterfacesAndSelfTo<EffectEntityIndices>().AsSingle();
        }


        private void BindFactories()
        {
            Container.Bind<ISystemFactory>().To<SystemFactory>().AsSingle();
            Container.Bind<GameStateFactory>().AsSingle();
        }

        private void BindMonoServices()
        {
            BindInputService();
            
            // Only ISoundService is registered for the sound director, so the concrete
            // SoundDirector type cannot be injected through this binding.
            Container
                .Bind<ISoundService>()
                .To<SoundDirector>()
                .FromComponentInNewPrefab(SoundServicePrefab)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();

            // Without NonLazy, the music, ambient and volume prefabs are instantiated only when
            // something first injects them.
            Container.BindInterfacesAndSelfTo<MusicService>()
                .FromComponentInNewPrefab(MusicServicePrefab)
                .UnderTransformGroup("Services").AsSingle();
            
            Container.BindInterfacesAndSelfTo<AmbientService>()
                .FromComponentInNewPrefab(AmbientServicePrefab)
                .UnderTransformGroup("Services").AsSingle();
            
            Container.BindInterfacesAndSelfTo<SoundVolumeService>()
                .FromComponentInNewPrefab(SoundVolumeServicePrefab)
                .UnderTransformGroup("Services").AsSingle();
            
            Container
                .Bind<LoadingCurtain>()
                .FromComponentInNewPrefab(LoadingCurtain)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();

            // Consumers receive the IBlackout component on the spawned copy, not the prefab field.
            Container
                .Bind<IBlackout>()
                .FromComponentInNewPrefab(OuterBlackout)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();
            
            Container
                .Bind<Pillarbox>()
                .FromComponentInNewPrefab(Pillarbox)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();

            BindPostProcessingServices();
        }

        private void BindInputService()
        {
            // NonLazy so the input prefab exists at startup; every stick-cursor binding below
            // takes its component out of this one instance's hierarchy.
            Container
                .Bind<InputService.InputService>()
                .FromComponentInNewPrefab(InputServicePrefab)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();
            
            // GetComponentInChildren searches the service object and all of its descendants and
            // returns the first InputStickCursor it finds.
            Container
                .Bind<InputStickCursor>()
                .FromResolveGetter<InputService.InputService>(service
                    => service.GetComponentInChildren<InputStickCursor>())
                .AsSingle();
            
            // The child object is looked up by its exact name, so renaming objects in the input
            // prefab breaks this binding and the ones that follow.
            Container
                .BindInterfacesAndSelfTo<StickCursorModeStack>()
                .FromResolveGetter<InputService.InputService, StickCursorModeStack>(service
                    => FindChildComponent<StickCursorModeStack>(service, "StickCursorModeStack"))
                .AsSingle();
            
            Container
                .Bind<FreeMoveStickCursorMode>()
                .FromResolveGetter<InputService.InputService>(service 
                    => FindChildComponent<FreeMoveStickCursorMode>(service, "StickCursorMode_FreeMove"))
                .AsSingle();
            
            // Three RubberStickCursorMode components share one type, so each is bound under an id
            // and injection sites must ask for the matching id. These three have no AsSingle, so
            // the getter runs on each resolve, but it finds the same child component each time.
            Container
                .Bind<RubberStickCursorMode>()
                .WithId("FocusTarget")
                .FromResolveGetter<InputService.InputService>(service 
                    => FindChildComponent<RubberStickCursorMode>(service, "StickCursorMode_FocusTarget"));
            
            Container
                .Bind<RubberStickCursorMode>()
                .WithId("DefendHero")
                .FromResolveGetter<InputService.InputService>(service 
                    => FindChildComponent<RubberStickCursorMode>(service, "StickCursorMode_DefendHero"));
            
            Container
                .Bind<RubberStickCursorMode>()
                .WithId("DefendFromTarget")
                .FromResolveGetter<InputService.InputService>(service 
                    => FindChildComponent<RubberStickCursorMode>(service, "StickCursorMode_DefendFromTarget"));
        }

        /// <summary>
        /// Transform.Find matches a direct child by name, or a slash-separated path. When no child
        /// matches it returns null, and the following GetComponent throws a NullReferenceException
        /// when the binding is resolved.
        /// </summary>
        private static T FindChildComponent<T>(InputService.InputService service, string objectName)
        {
            return service.transform.Find(objectName).GetComponent<T>();
        }

        private void BindPostProcessingServices()
        {
            // With AsSingle, one prefab instance supplies all five types: the prefab is
            // instantiated once and each listed component is taken from that copy.
            Container
                .Bind(
                    typeof(PostProcessServices),
                    typeof(RipplePostEffectService),
                    typeof(DazePostEffectService),
                    typeof(RadialBlurPostEffectService),
                    typeof(ChromaticAberrationService)
                )
                .FromComponentInNewPrefab(PostProcessPrefab)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();
            
            // FromResolve forwards each interface to the concrete binding above, so interface
            // consumers get the same components rather than new ones.
            Container.BindInterfacesTo<PostProcessServices>().FromResolve();
            Container.BindInterfacesTo<RipplePostEffectService>().FromResolve();
            Container.BindInterfacesTo<DazePostEffectService>().FromResolve();
            Container.BindInterfacesTo<RadialBlurPostEffectService>().FromResolve();
            Container.BindInterfacesTo<ChromaticAberrationService>().FromResolve();
        }

        private void BindServices()
        {
            Container.Bind<IProgressService>().To<ProgressService>().AsSingle();
            Container.BindInterfacesAndSelfTo<ReadWriteProgressService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SaveGameService>().AsSingle();
            Container.BindInterfacesAndSelfTo<CurrentProfileService>().AsSingle();
            // EntitySerializationService, VideoSettingsService, SoundInFocus, the Steam and GOG
            // Galaxy providers and ResolutionSetter are NonLazy. They are built when the container
            // starts, not on first injection.
            Container.BindInterfacesAndSelfTo<EntitySerializationService>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<WindowProvider>().AsSingle();
            Container.Bind<ITime>().To<GameTime>().AsSingle();
            Container.Bind<ISettings>().To<Settings.Settings>().AsSingle();
            Container.BindInterfacesAndSelfTo<VideoSettingsService>()
                .FromNew()
                .AsSingle().NonLazy();
            Container.Bind<LocationRegister>().To<LocationRegister>().FromNew().AsSingle();
            Container.BindInterfacesAndSelfTo<VirtualMouseService>().AsSingle();
            Container.Bind<IItemStatsGenerator>().To<ItemStatsGenerator>().AsSingle();
            Container.Bind<IPhysicsCast>().To<PhysicsCast>().AsSingle();
            Container.Bind<VolumeLightRenderList>().To<VolumeLightRenderList>().FromNew().AsSingle();
            Container.Bind<IConstrainedInventoryDomain>().To<ConstrainedInventoryDomain>().AsSingle();
            Container.Bind<IQuestService>().To<QuestService>().AsSingle();
            Container.Bind<LevelUpService>().To<LevelUpService>().FromNew().AsSingle();
            Container.Bind<ItemPouringGoldService>().To<ItemPouringGoldService>().FromNew().AsSingle();
            Container.Bind<IWikiService>().To<WikiService>().AsSingle();
            Container.BindInterfacesAndSelfTo<SoundInFocus>().AsSingle().NonLazy();
            
            Container.BindInterfacesAndSelfTo<SteamProvider>().AsSingle().NonLazy();
            Container.BindInterfacesAndSelfTo<GogGalaxyProvider>().AsSingle().NonLazy();
            Container.Bind<AchievementsProvider>().AsSingle();
            BindBossServices();

            Container.BindInterfacesAndSelfTo<ResolutionSetter>().AsSingle().NonLazy();
        }

        private void BindMigrations()
        {
            // The three concrete migrations are bound only as themselves, so they can be injected
            // only by their concrete types.
            Container.Bind<IProgressMigrationService>().To<ProgressMigrationService>().AsSingle();
            Container.Bind<SavePositionMigration>().AsSingle();
            Container.Bind<RemovedCheckpointsMigration>().AsSingle();
            Container.Bind<BossOutroMigration>().AsSingle();
        }

        private void BindGameStates()
        {
            // Most states are single, so entering a state again reuses the same object and any
            // fields it keeps.
            Container.Bind<BootstrapState>().AsSingle();
            Container.Bind<LoadProgressState>().AsSingle();
            Container.Bind<LoadSceneState>().AsSingle();
            Container.Bind<BlackoutState>().AsSingle();
            Container.Bind<CinematicBlackoutState>().AsSingle();
            Container.Bind<SplashscreenState>().AsSingle();
            Container.Bind<LocationLoopState>().AsSingle();
            // Transient binding: each resolve creates a fresh entering state, so nothing carries
            // over from an earlier location entry.
            Container.Bind<LocationEnterState>().AsTransient();
            Container.Bind<LocationEnterViaPortalState>().AsTransient();
            Container.Bind<MainMenuState>().AsSingle();
            Container.Bind<IntroState>().AsSingle();
            Container.Bind<RestartGameState>().AsSingle();
            Container.Bind<HardReloadGameState>().AsSingle();
            Container.Bind<CreditsState>().AsSingle();
        }

        private void BindBossServices()
        {
            Container.Bind<IBossAbilityPicker>().To<BossAbilityPicker>().AsSingle();
        }

        public void Initialize()
        {
            // Runs before the first state, so anything formatted or parsed from BootstrapState
            // onward already uses the period separator.
            SetDecimalSeparator();
            GameStateMachine stateMachine = Container.Resolve<GameStateMachine>();
            // From here control passes to the state machine; this installer does nothing more
            // after startup.
            stateMachine.Enter<BootstrapState>();
        }

        private static void LogPromiseException(object sender, ExceptionEventArgs e)
        {
            Debug.LogError(e.Exception.Message + " " + e.Exception.StackTrace);
        }

        private static void SetDecimalSeparator()
        {
            // The current culture is cloned before editing because it can be read-only, and only
            // the current thread's culture changes. For example, under a culture that uses a
            // comma, 2.5f formats as "2,5"; after this it formats as "2.5", and float.Parse also
            // expects the period.
            var ci = (System.Globalization.CultureInfo)System.Threading.Thread.CurrentThread.CurrentCulture.Clone();
            ci.NumberFormat.NumberDecimalSeparator = ".";
            System.Threading.Thread.CurrentThread.CurrentCulture = ci;
        }

        private void BindConfigs()
        {
            // Assets are bound by reference, so every consumer shares the same config object.
            Container.BindInstance(HeroStaminaConfig).AsSingle().NonLazy();
            Container.BindInstance(PrimaryStatsConfig).AsSingle().NonLazy();
            Container.BindInstance(WeaponScalingDmgStatConfig).AsSingle().NonLazy();
            Container.BindInstance(StatusEffectIconsConfig).AsSingle().NonLazy();
            Container.BindInstance(LoadScreenConfig).AsSingle().NonLazy();

            
            // Unlike the other configs, DurabilityPriceList is a component on a prefab, so a copy
            // is instantiated under Services and that copy is what gets injected.
            Container
                .Bind<DurabilityPriceList>()
                .FromComponentInNewPrefab(DurabilityPriceList)
                .UnderTransformGroup("Services")
                .AsSingle().NonLazy();
        }
    }
}
