/*
 * Game state that resets the running session, reloads the Main scene and then hands control to
 * LoadProgressState. On Enter it disables all post-processing, shows the loading curtain and mutes
 * music and ambience. It then resets progress, serialization and resource state, unloads unused
 * assets, clears volumetric light and fx, drops the item cache, restores normal time and clears
 * the pointer-over flags. After the load, entity contexts and the player are cleaned up, the
 * curtain hides and the next state is entered. The current profile service is not disposed in this
 * state.
 */
using Assets.CodeBase.Common;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.View.Controllers;
using Assets.Plugins.States;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.ItemContainers;
using CodeBase.Common.Entities;
using CodeBase.Data.Services;
using Data.Services;
using Infrastructure;
using Infrastructure.EntitySerialization;
using Infrastructure.Injection;
using Infrastructure.States;
using Infrastructure.States.GameStates;
using Sound;
using UnityEngine;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.VolumetricLight;

namespace CodeBase.Infrastructure.States.GameStates
{
    public class HardReloadGameState : IGameState, IState
    {
        private const string Main = "Main";
        private readonly GameStateMachine _gameStateMachine;
        private readonly LoadingCurtain _loadingCurtain;
        private readonly IProgressService _progressService;
        private readonly LazyResolve<IFxService> _fxService;
        private readonly MusicService _musicService;
        private readonly VolumeLightRenderList _volumeLightRenderList;
        private readonly IReadWriteProgressService _readWriteProgressService;
        private readonly ICurrentProfileService _currentProfile;
        private readonly AmbientService _ambientService;
        private readonly IPostProcessServices _postProcess;
        private readonly IEntitySerializationService _entitySerializationService;
        private readonly IEntityContextCleaner _entityContextCleaner;
        private readonly SceneLoader _sceneLoader;

        public HardReloadGameState(
            GameStateMachine stateMachine,
            LoadingCurtain loadingCurtain,
            IProgressService progressService,
            LazyResolve<IFxService> fxService,
            MusicService musicService,
            VolumeLightRenderList volumeLightRenderList,
            IReadWriteProgressService readWriteProgressService,
            ICurrentProfileService currentProfile,
            AmbientService ambientService,
            IPostProcessServices postProcess,
            IEntitySerializationService entitySerializationService,
            SceneLoader sceneLoader,
            IEntityContextCleaner entityContextCleaner)
        {
            _entityContextCleaner = entityContextCleaner;
            _entitySerializationService = entitySerializationService;
            _readWriteProgressService = readWriteProgressService;
            _currentProfile = currentProfile;
            _musicService = musicService;
            _volumeLightRenderList = volumeLightRenderList;
            _loadingCurtain = loadingCurtain;
            _progressService = progressService;
            _fxService = fxService;
            _gameStateMachine = stateMachine;
            _ambientService = ambientService;
            _postProcess = postProcess;
            _sceneLoader = sceneLoader;
        }

        public void Enter()
        {
            // Turns off every post-processing feature, not only grayscale, so the reloaded scene
            // starts with none active.
            _postProcess.DisableAllPostProcessingFeatures();
            _loadingCurtain.ShowDefault();

            _musicService.Mute();
            _ambientService.Mute();

            _readWriteProgressService.ResetStartConfig();
            _entitySerializationService.CleanUp();
            ResourceManager.CleanUp();
            // Runs after ResourceManager.CleanUp, so assets released there can also be unloaded by
            // Unity's asynchronous sweep.
            Resources.UnloadUnusedAssets();

            _progressService.CleanUp();
            _volumeLightRenderList.Clear();
            // If the lazily resolved fx service is null, fx cleanup is skipped.
            _fxService.Value?.CleanUp();

            KillItemCache();
            KillDebugEntityObjectsInEditor();
            // Resets Time.timeScale to 1, whatever value the previous state left behind.
            RestoreTime();
            ClearCursorOverFlags();

            // The Then steps run in order only after Main has finished loading. Entity contexts
            // are cleaned first, then the player.
            _sceneLoader.Load(Main)
                .Then(ResetEntities)
                .Then(CleanupPlayer)
                .Done(() =>
                    {
                        // The curtain is hidden just before entering LoadProgressState, so the
                        // curtain stays visible through the whole reload.
                        _loadingCurtain.Hide();
                        _gameStateMachine.Enter<LoadProgressState>();
                    }
                );
        }

        public void Exit()
        {
        }

        private void ResetEntities()
        {
            _entityContextCleaner.CleanupAll();
        }

        private void CleanupPlayer()
        {
            // Relies on Player.Get returning an instance once Main has loaded.
            Player.Get.Cleanup();
        }

        private static void RestoreTime()
        {
            Time.timeScale = 1.0f;
        }

        private static void KillItemCache()
        {
            // Does nothing when no cache exists. Otherwise it cleans the cache, destroys it and
            // nulls the static reference at once, because Unity carries out Object.Destroy later
            // in the frame.
            if (ItemGameCache.Instance != null)
            {
                ItemGameCache.Instance.CleanUp();
                Object.Destroy(ItemGameCache.Instance);
                ItemGameCache.Instance = null;
            }
        }

        private void ClearCursorOverFlags()
        {
            // These static flags outlive the scene's objects, so they are reset by hand before the
            // scene changes.
            Lock.HasPointerOver = false;
            LootContainerController.HasPointerOver = false;
        }

        private static void KillDebugEntityObjectsInEditor()
        {
        }
    }
}
