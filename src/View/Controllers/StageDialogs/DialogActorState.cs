/*
 * Dialog actor states; Visible is 0 and so the default.
 */
namespace View.Controllers.StageDialogs
{
  public enum DialogActorState
  {
    Visible,
    Hidden,
    Dead
  }
}
