/*
 * Holds a single flag, ActivateAfterDefeated, as plain public data with no behavior.
 */
namespace Gameplay.Dialogs.StageDialogs
{
  public class BecomeHostile
  {
    public bool ActivateAfterDefeated;
  }
}
