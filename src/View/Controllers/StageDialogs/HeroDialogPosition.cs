/*
 * Scene marker whose TurnOnReach field holds a MoveDirection, defaulting to Forward.
 */
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.PlayerInput.Commands;

namespace View.Controllers.StageDialogs
{
  public class HeroDialogPosition : ControllerBase
  {
    public MoveDirection TurnOnReach = MoveDirection.Forward;
  }
}
