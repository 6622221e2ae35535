/*
 * Game state that tears down the running session and loads the Credits scene. On Enter it turns
 * off grayscale, shows the loading curtain and mutes music and ambience. It then resets progress,
 * serialization, resources, volumetric light and fx state, disposes the current profile, drops the
 * item cache, restores normal time and clears the pointer-over flags. After the scene load
 * finishes, a promise chain cleans the entity contexts, cleans up the player and hides the
 * curtain. Exit does nothing, so all cleanup happens on entry.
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
using Sound;
using UnityEngine;
using View.TechArt.PostProcessing;
using View.TechArt.PostProcessing.VolumetricLight;

namespace CodeBase.Infrastructure.States.GameStates
{
    public class CreditsState : IGameState, IState
    {
        private const string Credits = "Credits";
        private readonly SceneLoader _sceneLoader;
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

        public CreditsState(
            SceneLoader sceneLoader,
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
            IEntityContextCleaner entityContextCleaner
        )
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
            _sceneLoader = sceneLoader;
            _ambientService = ambientService;
            _postProcess = postProcess;
        }

        public void Enter()
        {
            // Only the grayscale effect is turned off here, while the restart and hard-reload
            // states disable every post-processing feature.
            _postProcess.GrayscaleService.Disable();
            // The curtain stays up through the whole teardown and scene load until EnterCredits
            // hides it.
            _loadingCurtain.ShowDefault();

            _musicService.Mute();
            _ambientService.Mute();

            _readWriteProgressService.ResetStartConfig();
            _entitySerializationService.CleanUp();
            ResourceManager.CleanUp();

            _progressService.CleanUp();
            _volumeLightRenderList.Clear();
            // The fx service is resolved lazily; if Value is null, fx cleanup is skipped.
            _fxService.Value?.CleanUp();

            _currentProfile.Dispose();
            KillItemCache();
            KillDebugEntityObjectsInEditor();
            // Resets Time.timeScale to 1, whatever value the previous state left behind.
            RestoreTime();
            ClearCursorOverFlags();

            // Each Then step runs only after the Credits scene has finished loading, in this
            // order: entity contexts first, then the player. Done ends the chain by hiding the
            // curtain.
            _sceneLoader.Load(Credits)
                .Then(ResetEntities)
                .Then(CleanupPlayer)
                .Done(EnterCredits);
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
            // Relies on Player.Get returning an instance once the new scene has loaded.
            Player.Get.Cleanup();
        }

        private void EnterCredits()
        {
            _loadingCurtain.Hide();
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
