/*
 * Dialog animation identifiers, explicitly numbered 1 to 9 without gaps; Idle is 1.
 */
namespace StaticData.Dialogs.UndefeatableChallenge
{
  public enum MandrickAnimations
  {
    Idle = 1,
    Idle2 = 2,
    Idle3 = 3,
    GoAway = 4,
    HandsUp = 5,
    HandsUpIdle = 6,
    HandsDown = 7,
    Kidnapped = 8,
    GoAwayDisappointed = 9
  }
}
