/*
 * Base for states that freeze the game. Enter sets the paused flag, sets Time.timeScale to 0,
 * disables the menu controller, unlocks the cursor, stops the selection following the cursor and
 * turns grayscale on. Exit restores each of these, and subclasses wrap both methods around their
 * own steps.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.Core.Selection;
using Assets.Plugins.States;
using UnityEngine;
using View.TechArt.PostProcessing;

namespace Infrastructure.States.GameplayStates
{
  public abstract class PausedState : IGameplayState, IState, IExitable
  {
    private readonly GameContext _game;
    private readonly MenuController _menuController;
    private readonly IPostProcessServices _postProcess;
    private readonly Selected _selected;

    protected PausedState(GameContext game, MenuController menuController, Selected selected, 
      IPostProcessServices postProcess)
    {
      _selected = selected;
      _postProcess = postProcess;
      _menuController = menuController;
      _game = game;
    }
    
    public virtual void Enter()
    {
      _game.isPaused = true;
      Time.timeScale = 0;
      _menuController.enabled = false;
      Cursor.lockState = CursorLockMode.None;
      _selected.FollowCursor = false;
      _postProcess.GrayscaleService.Enable();
    }

    public virtual void Exit()
    {
      _game.isPaused = false;
      Time.timeScale = 1;
      _menuController.enabled = true;
      _selected.FollowCursor = true;
      _postProcess.GrayscaleService.Disable();

      // In the editor the cursor stays unlocked as Enter left it; in builds it is confined to the
      // game window again.
      if (!Application.isEditor) 
        Cursor.lockState = CursorLockMode.Confined;
    }
  }
}
