/*
 * Gameplay state for a constrained inventory window opened with a payload. Enter opens the
 * inventory, allows common drops and combat, locks hero movement, wires the window's close,
 * item-click and change callbacks and then shows it. Exit closes both the inventory and the window
 * and clears those flags. Escape release or the window's close button both switch the machine to
 * PlayingState.
 */
using Assets.CodeBase.Gameplay.Mechanics.Items;
using Assets.CodeBase.Infrastructure.GameplayStates;
using View.Controllers.Items;
using View.Controllers.Items.Trade;
using Assets.CodeBase.View.Core.Selection;
using Assets.Plugins.States;
using CodeBase.View.Controllers.Hero;
using CodeBase.View.Controllers.Items.DropArea;
using UnityEngine;
using Assets.CodeBase.View.Controllers;

namespace Infrastructure.States.GameplayStates
{
  public class ConstrainedContainerState : IGameplayState, IPayloadedState<ConstrainedInventoryPayload>, IExitable,
    IUpdatable
  {
    private readonly Inventory _inventory;
    private readonly ConstrainedInventoryView _constrainedInventory;
    private readonly GameplayStateMachine _stateMachine;
    private readonly DropArea _dropArea;
    private readonly Battle _battle;
    private readonly HeroController _hero;

    public ConstrainedContainerState(Inventory inventory, ConstrainedInventoryView constrainedInventory,
      GameplayStateMachine stateMachine, DropArea dropArea, Battle battle, HeroController hero)
    {
      _inventory = inventory;
      _constrainedInventory = constrainedInventory;
      _stateMachine = stateMachine;
      _dropArea = dropArea;
      _battle = battle;
      _hero = hero;
    }

    /// <summary>
    /// Callbacks are plain assignments, so they replace any handler set before, and they are set
    /// before Show so the window has them when it opens.
    /// </summary>
    public void Enter(ConstrainedInventoryPayload payload)
    {
      _inventory.OpenInventory();
      _dropArea.AllowCommonDrop = true;
      _battle.CombatAllowed = true;
      _hero.MovementLockedByTrade = true;
      _constrainedInventory.OnCloseClick = CloseByButton;
      _constrainedInventory.OnItemClickAction = Put;
      _constrainedInventory.Changed = payload.ChangedCallback;
      _constrainedInventory.Show(payload);
    }

    public void Exit()
    {
      _inventory.CloseInventory();
      _constrainedInventory.Close();
      _dropArea.AllowCommonDrop = false;
      _battle.CombatAllowed = false;
      _hero.MovementLockedByTrade = false;
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
        CancelPressed();
    }

    private void CancelPressed()
    {
      ReturnToPlaying();
    }

    private void ReturnToPlaying() =>
      _stateMachine.Enter<PlayingState>();

    private void CloseByButton() => ReturnToPlaying();

    /// <summary>
    /// Only the item held in Selected is put into the window; the clicked item matters only for the
    /// early return, and a click with nothing held puts nothing either way.
    /// </summary>
    private void Put(Item item)
    {
      if (Selected.Item == null && item == null)
        return;

      if (Selected.Item != null)
        _constrainedInventory.Put(Selected.Item);
    }
  }
}
