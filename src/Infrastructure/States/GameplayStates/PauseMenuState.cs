/*
 * Pause menu built on PausedState. Enter runs the base pause first, then plays the open sound,
 * cuts ambient sound and music, closes loot and any open window, and shows the menu. Exit plays
 * the close sound, unmutes both, hides the menu and only then runs the base resume. Escape release
 * returns to PlayingState.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.Core.Selection;
using Assets.CodeBase.View.UI;
using Assets.Plugins.States;
using UnityEngine;
using global::Sound;
using Assets.CodeBase.Sound;
using CodeBase.View.UI.WindowService;
using View.TechArt.PostProcessing;

namespace Infrastructure.States.GameplayStates
{
  public class PauseMenuState : PausedState, IUpdatable
  {
    private readonly PauseMenu _menu;
    private readonly GameplayStateMachine _stateMachine;
    private readonly LootController _lootController;
    private readonly IWindowService _windowService;
    private readonly ISoundService _sounds;

    private readonly AmbientService _ambientService;
    private readonly MusicService _musicService;

    public PauseMenuState(GameContext game, MenuRoot menuRoot, GameplayStateMachine stateMachine, 
      MenuController menuController, Selected selected, IPostProcessServices postProcess, 
      LootController lootController, IWindowService windowService, ISoundService sounds,
      MusicService musicService, AmbientService ambientService) : base(game, menuController, selected, postProcess)
    {
      _stateMachine = stateMachine;
      _menu = menuRoot.PauseMenu;
      _lootController = lootController;
      _windowService = windowService;
      _sounds = sounds;
      _ambientService = ambientService;
      _musicService = musicService;
    }

    public override void Enter()
    {
      base.Enter();
      _sounds.SoundUI.Play(GeneralSoundClip.OpenMenu);
      // Ambient and music are cut with MuteImmediately, while Exit brings them back with plain
      // Unmute.
      _ambientService.MuteImmediately();
      _musicService.MuteImmediately();
      // Loot and any open window are closed on entry; nothing here reopens them on Exit.
      _lootController.Close();
      _menu.gameObject.SetActive(true);
      _windowService.CloseAny();
    }

    public override void Exit()
    {
      _sounds.SoundUI.Play(GeneralSoundClip.CloseMenu);
      _ambientService.Unmute();
      _musicService.Unmute();
      _menu.gameObject.SetActive(false);
      // The base Exit runs last, so the close sound and unmuting happen while the game is still
      // flagged paused and Time.timeScale is still 0.
      base.Exit();
    }


    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape)) 
        _stateMachine.Enter<PlayingState>();
    }
  }
}
