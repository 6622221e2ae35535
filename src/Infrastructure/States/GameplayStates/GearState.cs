/*
 * Gear screen state: Enter opens the inventory, shows the gear panel, hides the hero bars, allows
 * gear drops and closes any open window. Exit reverses all of these but the window close, and
 * Escape release returns to PlayingState.
 */
using Assets.CodeBase.View.Controllers.Gear;
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.Plugins.States;
using UnityEngine;
using Assets.CodeBase.View.Controllers;
using View.Controllers.Items;
using CodeBase.View.Controllers.Items.DropArea;
using CodeBase.View.UI.WindowService;
using Assets.CodeBase.Sound;

namespace Infrastructure.States.GameplayStates
{
  public class GearState : IGameplayState, IState, IExitable, IUpdatable
  {
    private readonly GearController _gear;
    private readonly HudContainer _hud;
    private readonly GameplayStateMachine _stateMachine;
    private readonly DropArea _dropArea;
    private readonly IWindowService _windowService;
    private readonly ISoundService _sounds;
    private readonly Inventory _inventory;

    public GearState(Inventory inventory, GearController gear, GameplayStateMachine stateMachine, HudContainer hud, DropArea dropArea, IWindowService windowService, ISoundService sounds)
    {
      _gear = gear;
      _stateMachine = stateMachine;
      _inventory = inventory;
      _hud = hud;
      _dropArea = dropArea;
      _windowService = windowService;
      _sounds = sounds;
    }

    public void Enter()
    {
      _inventory.OpenInventory();
      _gear.Show();
      _hud.HideHeroBars();
      _dropArea.AllowGearDrop = true;
      // Any window open on entry is closed, and nothing here reopens it on Exit.
      _windowService.CloseAny();
    }

    public void Exit()
    {
      _inventory.CloseInventory();
      _gear.Hide();
      _hud.ShowHeroBars();
      _dropArea.AllowGearDrop = false;
    }

    public void Update()
    {
      // Escape is read on key release, once per Update while this state is current.
      if (Input.GetKeyUp(KeyCode.Escape)) 
        _stateMachine.Enter<PlayingState>();
    }
  }
}
