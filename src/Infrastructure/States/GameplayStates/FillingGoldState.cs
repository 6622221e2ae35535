/*
 * Opens the inventory together with the fill-with-gold window and locks hero movement, then
 * returns to PlayingState when the window reports it closed or Escape is released. Exit hides the
 * window, closes the inventory and unlocks movement.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using View.Controllers.Items;
using CodeBase.View.Controllers.Items.FillWithGold;
using Assets.Plugins.States;
using CodeBase.View.Controllers.Hero;
using UnityEngine;

namespace Infrastructure.States.GameplayStates
{
  public class FillingGoldState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly FillWithGoldWindow _fillWithGoldWindow;
    private readonly GameplayStateMachine _stateMachine;
    private readonly Inventory _inventory;
    private readonly HeroController _hero;

    public FillingGoldState(FillWithGoldWindow fillWithGoldWindow, GameplayStateMachine stateMachine, Inventory inventory, HeroController hero)
    {
      _fillWithGoldWindow = fillWithGoldWindow;
      _stateMachine = stateMachine;
      _inventory = inventory;
      _hero = hero;
    }

    public void Enter()
    {
      _inventory.OpenInventory();
      _fillWithGoldWindow.gameObject.SetActive(true);
      // Subscribed here and removed in Exit, so repeated visits keep a single handler; both the
      // window's OnClosed and Escape go through OnClose.
      _fillWithGoldWindow.OnClosed += OnClose;
      _hero.MovementLockedByTrade = true;
    }

    public void Exit()
    {
      _inventory.CloseInventory();
      _fillWithGoldWindow.gameObject.SetActive(false);
      _fillWithGoldWindow.OnClosed -= OnClose;
      _hero.MovementLockedByTrade = false;
    }

    public void Update()
    {
      if (Input.GetKeyUp(KeyCode.Escape))
        OnClose();
    }

    /// <summary>
    /// Only requests the switch to PlayingState; hiding the window and unlocking movement are in
    /// Exit.
    /// </summary>
    private void OnClose() => 
      _stateMachine.Enter<PlayingState>();
  }
}
