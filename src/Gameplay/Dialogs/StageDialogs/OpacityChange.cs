/*
 * Opacity target with a 0.75 default duration and a wait-to-end flag.
 */
namespace Gameplay.Dialogs.StageDialogs
{
  public class OpacityChange
  {
    public float To;
    public float Duration = .75f;
    public bool WaitToEnd;
  }
}
