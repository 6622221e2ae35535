/*
 * Tears down the current location and loads the next one. Enter stores the LoadSceneConfig, shows
 * a loading curtain, mutes music and ambience, suspends the player and clears resource, progress,
 * volume light and item caches, then loads the level. After the load promise resolves, it clears
 * FX pools, resumes the player and passes the same config to either LocationEnterViaPortalState or
 * LocationEnterState. Exit hides the curtain.
 */
using Assets.CodeBase.View.Audio;
using View.TechArt.PostProcessing.VolumetricLight;
using Assets.CodeBase.Audio;
using Assets.CodeBase.Common;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay;
using CodeBase.Infrastructure.States.GameStates;
using CodeBase.View.Controllers;
using Infrastructure.Injection;
using Data.Services;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.ItemContainers;
using Assets.CodeBase.View.Fx;
using Assets.CodeBase.View.Fx.Pool;
using Assets.CodeBase.View.ItemContainers;
using RSG;
using Sound;
using UnityEngine;
using View.TechArt.PostProcessing.SketchLines;
using Assets.Plugins.States;

namespace Infrastructure.States.GameStates
{
    public class LoadSceneState : IPayloadedState<LoadSceneConfig>, IExitable, IGameState
    {
        private readonly GameStateMachine _stateMachine;
        private readonly SceneLoader _loader;
        private readonly LoadingCurtain _loadingCurtain;
        private readonly IProgressService _progressService;
        private readonly LazyResolve<IFxService> _fxService;
        private readonly MusicService _musicService;
        private readonly AmbientService _ambientService;
        private readonly VolumeLightRenderList _volumeLightRenderList;
        /// <summary>
        /// Not readonly because every Enter reassigns it, so the deferred EnterLocationState
        /// callback reads the config of the current load.
        /// </summary>
        private LoadSceneConfig _loadSceneConfig;
        private readonly LoadScreenConfig _loadScreenConfig;

        public LoadSceneState(GameStateMachine stateMachine, SceneLoader loader, LoadingCurtain loadingCurtain,
            IProgressService progressService, LazyResolve<IFxService> fxService, MusicService musicService,
            VolumeLightRenderList volumeLightRenderList, AmbientService ambientService, LoadScreenConfig loadScreenConfig)
        {
            _loadScreenConfig = loadScreenConfig;
            _musicService = musicService;
            _ambientService = ambientService;
            _volumeLightRenderList = volumeLightRenderList;
            _loadingCurtain = loadingCurtain;
            _progressService = progressService;
            _fxService = fxService;
            _stateMachine = stateMachine;
            _loader = loader;
        }

        public void Enter(LoadSceneConfig loadSceneConfig)
        {
            _loadSceneConfig = loadSceneConfig;
            ShowCurtain(loadSceneConfig);
            _musicService.Mute();
            _ambientService.Mute();
            Player.Get.Suspend();
            ResourceManager.CleanUp();
            Resources.UnloadUnusedAssets();
            _progressService.CleanUp();
            _volumeLightRenderList.Clear();

            // The item cache may not exist yet, so cleanup is skipped when Instance is null.
            if (ItemGameCache.Instance != null)
                ItemGameCache.Instance.CleanUp();

            // Each Then step runs only after the previous one resolves. Player.Get.Resume is bound
            // to the player instance now, while Enter runs, not when the load finishes. A failure
            // in the load or in any step skips the remaining steps, including the state switch.
            _loader
                .Load(_loadSceneConfig.PositionOnLevel.Level)
                .Progress(ShowProgress)
                .Then(CleanupFxPools)
                .Then(Player.Get.Resume)
                .Done(EnterLocationState);
        }

        private void ShowCurtain(LoadSceneConfig loadSceneConfig)
        {
            // Loads from saved progress get the default curtain; every other load gets the screen
            // configured for the target level.
            if (loadSceneConfig.FromProgressLoad)
                _loadingCurtain.ShowDefault();
            else
                _loadingCurtain.Show(_loadScreenConfig.GetLoadingScreen(loadSceneConfig.PositionOnLevel.Level));
        }

        /// <summary>
        /// When the lazily resolved FX service is null, the pool cleanup is skipped.
        /// </summary>
        private void CleanupFxPools() => _fxService.Value?.CleanUp();
        private void ShowProgress(float progress) { }

        private void EnterLocationState()
        {
            // UseTownPortal picks the portal entry state; either way the same config is forwarded
            // as the payload.
            if (_loadSceneConfig.UseTownPortal)
                _stateMachine.Enter<LocationEnterViaPortalState, LoadSceneConfig>(_loadSceneConfig);
            else
                _stateMachine.Enter<LocationEnterState, LoadSceneConfig>(_loadSceneConfig);
        }

        public void Exit() => _loadingCurtain.Hide();
    }
}
