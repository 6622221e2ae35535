/*
 * On death, disables the menu controller, hides the HUD and turns off the hero's inputs; Exit
 * turns all three back on. It has no Update, so no key press leaves this state from here.
 */
using Assets.CodeBase.Infrastructure.GameplayStates;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.Menu;
using Assets.CodeBase.View.PlayerInput;
using Assets.Plugins.States;
using CodeBase.View.Controllers.Hero;

namespace Infrastructure.States.GameplayStates
{
  public class DeadState : IGameplayState, IState, IExitable
  {
    private readonly MenuController _menuController;
    private readonly HudContainer _hud;
    private readonly Inputs _inputs;

    public DeadState(MenuController menuController, HudContainer hud, HeroController heroController)
    {
      // Only the hero's Inputs object is kept; the controller itself isn't stored.
      _inputs = heroController.Inputs;
      _hud = hud;
      _menuController = menuController;
    }

    public void Enter()
    {
      _menuController.enabled = false;
      _hud.Hide();
      _inputs.Disable();
    }

    public void Exit()
    {
      _menuController.enabled = true;
      _hud.Show();
      _inputs.Enable();
    }
  }
}
