/*
 * Shows the settings menu as a paused gameplay state. The PausedState base handles the shared
 * pausing in Enter and Exit; this class only shows and hides the settings panel around it. Escape
 * first closes the language selection view if it is open; a press with that view closed returns to
 * the pause menu.
 */
using Assets.CodeBase.View.Controllers;
using View.TechArt.PostProcessing;
using Assets.Plugins.States;
using Sound;
using UnityEngine;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.UI;

namespace Infrastructure.States.GameplayStates
{
    public class SettingsMenuState : PausedState, IUpdatable
    {
        private readonly GameplayStateMachine _stateMachine;
        private readonly SettingsMenu _menu;
        private MenuController _menuController;
        private AmbientService _ambientService;
        private MusicService _musicService;

        public SettingsMenuState(
            GameContext game,
            MenuRoot menuRoot,
            GameplayStateMachine stateMachine,
            MenuController menuController,
            Selected selected,
            IPostProcessServices postProcess,
            MusicService musicService,
            AmbientService ambientService) : base(game, menuController, selected, postProcess)
        {
            _stateMachine = stateMachine;
            // Taken from MenuRoot once at construction, so every visit shows the same SettingsMenu
            // object.
            _menu = menuRoot.SettingsMenu;
            _ambientService = ambientService;
            _musicService = musicService;
        }

        public override void Enter()
        {
            base.Enter();
            _menu.gameObject.SetActive(true);
        }

        public override void Exit()
        {
            // The base runs first in both Enter and Exit, and the panel is toggled after it.
            base.Exit();
            _menu.gameObject.SetActive(false);
        }

        public void Update()
        {
            if (!Input.GetKeyUp(KeyCode.Escape))
                return;

            // An open language view catches Escape first, so one press closes it and a second is
            // needed to leave.
            if (_menu.LanguageSelectionView.gameObject.activeSelf)
            {
                _menu.LanguageSelectionView.gameObject.SetActive(false);
                return;
            }

            _stateMachine.Enter<PauseMenuState>();
        }
    }
}
