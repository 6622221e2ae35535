/*
 * While a dialog runs, the menu controller is disabled, and Escape release switches to
 * PauseMenuState rather than back to play.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.Plugins.States;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
  public class DialogState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly MenuController _menuController;
    private readonly GameplayStateMachine _stateMachine;

    public DialogState(MenuController menuController, GameplayStateMachine stateMachine)
    {
      _stateMachine = stateMachine;
      _menuController = menuController;
    }

    public void Enter()
    {
      // Unity's bool check skips the toggle when the menu controller is missing or destroyed.
      if (_menuController)
        _menuController.enabled = false;
    }

    public void Exit()
    {
      if (_menuController)
        _menuController.enabled = true;
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape)) 
        _stateMachine.Enter<PauseMenuState>();
    }
  }
}
