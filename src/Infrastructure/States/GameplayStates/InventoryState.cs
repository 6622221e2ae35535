/*
 * Plain inventory state: Enter opens the inventory, shows enemy UI through the static EnemyUI
 * flag, and allows common drops and combat; Exit sets each back. Releasing B, Tab or Escape
 * returns to PlayingState.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Enemies;
using View.Controllers.Items;
using Assets.Plugins.States;
using CodeBase.View.Controllers.Items.DropArea;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
  public class InventoryState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly Inventory _inventory;
    private readonly GameplayStateMachine _stateMachine;
    private readonly DropArea _dropArea;
    private readonly Battle _battle;

    public InventoryState(Inventory inventory, GameplayStateMachine stateMachine, DropArea dropArea, Battle battle)
    {
      _battle = battle;
      _dropArea = dropArea;
      _stateMachine = stateMachine;
      _inventory = inventory;
    }

    public void Enter()
    {
      _inventory.OpenInventory();
      // EnemyUI.Visible is static, so it switches the enemy UI as a whole, not one instance.
      EnemyUI.Visible = true;
      _dropArea.AllowCommonDrop = true;
      _battle.CombatAllowed = true;
    }

    public void Exit()
    {
      _inventory.CloseInventory();
      EnemyUI.Visible = false;
      _dropArea.AllowCommonDrop = false;
      _battle.CombatAllowed = false;
    }

    public void Update()
    {
      // Any one of the three keys released in a frame is enough; all lead to the same switch.
      if (Input.GetKeyUp(KeyCode.B) || 
          Input.GetKeyUp(KeyCode.Tab) ||
          Input.GetKeyUp(KeyCode.Escape))
        _stateMachine.Enter<PlayingState>();
    }
  }
}
