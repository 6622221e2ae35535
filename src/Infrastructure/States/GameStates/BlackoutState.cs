/*
 * Runs a fade-to-black before a scene load. Enter disables the menu and hero input, mutes music
 * and ambience, stores the payload and starts the blackout animation. When the animation reports
 * completion, the stored config is passed to LoadSceneState. Exit re-enables the menu, dissolves
 * the blackout, destroys effect entities and item-less affection entities, and clears the
 * pointer-over lock.
 */
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.View.Controllers.Locations;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.Sound;
using Assets.CodeBase.View.Components.Animation;
using Assets.CodeBase.Gameplay;
using CodeBase.View.Controllers.Hero;
using Assets.Plugins.States;
using Gameplay.Components;
using Infrastructure.Injection;
using Sound;

namespace Infrastructure.States.GameStates
{
    public class BlackoutState : IGameState, IPayloadedState<LoadSceneConfig>
    {
        private readonly GameStateMachine _stateMachine;
        private readonly LazyResolve<MenuController> _menuController;
        private readonly LazyResolve<HeroController> _hero;
        private readonly IBlackout _blackout;
        private readonly MusicService _musicService;
        private readonly AmbientService _ambientService;
        private readonly EffectContext _effectContext;
        private readonly AffectionContext _affectionContext;
        /// <summary>
        /// Set in Enter before the blackout starts and read only by the completion callback, so it
        /// always holds the payload of the latest Enter.
        /// </summary>
        private LoadSceneConfig _loadSceneConfig;

        public BlackoutState(GameStateMachine stateMachine, LazyResolve<MenuController> menuController, 
            LazyResolve<HeroController> hero, IBlackout blackout, MusicService musicService, AmbientService ambientService,
            EffectContext effectContext, AffectionContext affectionContext)
        {
            _stateMachine = stateMachine;
            _menuController = menuController;
            _hero = hero;
            _blackout = blackout;
            _musicService = musicService;
            _ambientService = ambientService;
            _effectContext = effectContext;
            _affectionContext = affectionContext;
        }

        public void Enter(LoadSceneConfig loadSceneConfig)
        {
            // The menu controller can resolve to null, so it is only toggled when present; the
            // hero has no such check and must exist.
            if (_menuController.Value != null) _menuController.Value.enabled = false;
            _hero.Value.Inputs.Disable();
            _musicService.Mute();
            _ambientService.Mute();

            _loadSceneConfig = loadSceneConfig;

            _blackout.SetActive(true);
            // Control returns at once; the move to LoadSceneState happens later, from
            // OnBlackoutFinished.
            _blackout.BlackOut(OnBlackoutFinished);
        }

        public new void Exit()
        {
            if (_menuController.Value != null) _menuController.Value.enabled = true;
            _blackout.DissolveAndDeactivate();
            ClearEffects();
            ClearEffectAffections();

            Lock.HasPointerOver = false;
        }

        private void OnBlackoutFinished() =>
            EnterLoadSceneState();

        private void EnterLoadSceneState() => 
            _stateMachine.Enter<LoadSceneState, LoadSceneConfig>(_loadSceneConfig);

        private void ClearEffects() => 
            _effectContext.GetEntities().ForEach(x => x.SafeDestroy());

        private void ClearEffectAffections() =>
            _affectionContext.GetEntities().Where(e => !e.hasItemId).ForEach(x => x.SafeDestroy());
    }
}
