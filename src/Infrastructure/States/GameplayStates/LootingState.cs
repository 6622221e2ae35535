/*
 * Looting state whose Enter and Exit do nothing; on Escape release it closes the loot controller
 * itself and then switches to PlayingState.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers.Loot;
using Assets.Plugins.States;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
  public class LootingState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly GameplayStateMachine _stateMachine;
    private readonly LootController _lootController;

    public LootingState(GameplayStateMachine stateMachine, LootController lootController)
    {
      _stateMachine = stateMachine;
      _lootController = lootController;
    }

    public void Enter()
    {
    }

    public void Exit()
    {
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
        OnClose();
    }

    /// <summary>
    /// The loot window is closed here rather than in Exit, so only the Escape path closes it from
    /// this state.
    /// </summary>
    private void OnClose()
    {
      _lootController.Close();
      _stateMachine.Enter<PlayingState>();
    }
  }
}
