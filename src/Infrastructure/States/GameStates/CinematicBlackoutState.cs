/*
 * Wraps a cinematic in a blackout. Enter looks up the cinematic's config, disables menu and hero
 * input, mutes sound and starts the blackout. Once the screen is black, the player is suspended,
 * several caches are cleared, and the Cinematic scene is loaded; the blackout is then dissolved
 * and leftover effects destroyed. Exit does nothing here. CinematicEnd picks the next state from
 * the config stored on Enter, so it must not be called before Enter.
 */
using System.Linq;
using Assets.CodeBase.Common;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Data;
using Assets.CodeBase.Data.World;
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Components.Animation;
using CodeBase.View.Controllers.Hero;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.ItemContainers;
using CodeBase.View.UI.Cinematics;
using Assets.Plugins.States;
using CodeBase.Infrastructure.States.GameStates;
using Data.Services;
using Gameplay.Components;
using Infrastructure.Injection;
using Sound;
using View.TechArt.PostProcessing.VolumetricLight;

namespace Infrastructure.States.GameStates
{
    public class CinematicBlackoutState : IGameState, IPayloadedState<CinematicId>
    {
        private readonly GameStateMachine _stateMachine;
        private readonly LazyResolve<MenuController> _menuController;
        private readonly LazyResolve<HeroController> _hero;
        private readonly IBlackout _blackout;
        private readonly MusicService _musicService;
        private readonly AmbientService _ambientService;
        private readonly EffectContext _effectContext;
        private readonly AffectionContext _affectionContext;
        private readonly SceneLoader _loader;
        private readonly IProgressService _progressService;
        private readonly VolumeLightRenderList _volumeLightRenderList;
        /// <summary>
        /// Replaced on each Enter and read later by CinematicEnd; between cinematics it still holds
        /// the last one.
        /// </summary>
        public CinematicEntryConfig CinematicConfig;

        public CinematicBlackoutState(GameStateMachine stateMachine, LazyResolve<MenuController> menuController,
            LazyResolve<HeroController> hero, IBlackout blackout, 
            MusicService musicService, AmbientService ambientService,
            EffectContext effectContext, AffectionContext affectionContext,
            SceneLoader loader, IProgressService progressService, VolumeLightRenderList volumeLightRenderList)
        {
            _stateMachine = stateMachine;
            _menuController = menuController;
            _hero = hero;
            _blackout = blackout;
            _musicService = musicService;
            _ambientService = ambientService;
            _effectContext = effectContext;
            _affectionContext = affectionContext;
            _progressService = progressService;
            _loader = loader;
            _volumeLightRenderList = volumeLightRenderList;
        }

        public void Enter(CinematicId cinematicId)
        {
            CinematicConfig = Repo.Cinematic.GetById(cinematicId);

            if (_menuController.Value != null)
                _menuController.Value.enabled = false;

            _hero.Value.Inputs.Disable();
            _musicService.Mute();
            _ambientService.Mute();

            _blackout.SetActive(true);
            _blackout.BlackOut(OnBlackoutFinished);
        }

        public new void Exit()
        {
        }

        /// <summary>
        /// Both endings go to the credits. A config with a non-zero position loads that level at
        /// that position; otherwise only the level is passed on.
        /// </summary>
        public void CinematicEnd()
        {
            if (CinematicConfig.Id == CinematicId.TheBadEnding || CinematicConfig.Id == CinematicId.TheGoodEnding)
            {
                _stateMachine.Enter<CreditsState>();
                return;
            }

            // A position of exactly (0, 0, 0) counts as unset and falls through to the level-only
            // branch below.
            if (CinematicConfig.PositionOnLevel.Position.AsUnityVector() != UnityEngine.Vector3.zero)
            {
                _stateMachine.Enter<LoadSceneState, LoadSceneConfig>(new LoadSceneConfig(CinematicConfig.PositionOnLevel));
                return;
            }

            // Relies on LoadSceneConfig's implicit conversion from a scene name, which produces a
            // config with all flags off.
            _stateMachine.Enter<LoadSceneState, LoadSceneConfig>(CinematicConfig.PositionOnLevel.Level);
        }

        /// <summary>
        /// Runs only once the screen is fully black, so the cleanup and the scene swap stay hidden.
        /// The item cache singleton can be absent and is only cleaned when present.
        /// </summary>
        private void OnBlackoutFinished()
        {
            Player.Get.Suspend();
            ResourceManager.CleanUp();
            _progressService.CleanUp();
            _volumeLightRenderList.Clear();

            if (ItemGameCache.Instance != null)
                ItemGameCache.Instance.CleanUp();
            
            // The state machine stays in this state while the cinematic plays, so the entry steps
            // are undone here rather than in the empty Exit.
            _loader.Load("Cinematic").Done(DeactivateBlackout);

        }

        private void DeactivateBlackout()
        {
            if (_menuController.Value != null)
                _menuController.Value.enabled = true;
            _blackout.DissolveAndDeactivate();
            ClearEffects();
            ClearEffectAffections();

            Lock.HasPointerOver = false;
        }

        private void ClearEffects() =>
            _effectContext.GetEntities()
                .ForEach(x => x.SafeDestroy());

        private void ClearEffectAffections() =>
            _affectionContext.GetEntities()
                .Where(e => !e.hasItemId).ForEach(x => x.SafeDestroy());
    }
}
