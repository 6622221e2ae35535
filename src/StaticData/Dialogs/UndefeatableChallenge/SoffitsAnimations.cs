/*
 * Soffits animation identifiers, numbered 1 to 6; TurnAllOn is 1.
 */
namespace StaticData.Dialogs.UndefeatableChallenge
{
  public enum SoffitsAnimations
  {
    TurnAllOn = 1,
    Turn1On = 2,
    Turn2On = 3,
    Turn3On = 4,
    Turn4On = 5,
    GoUp = 6
  }
}
