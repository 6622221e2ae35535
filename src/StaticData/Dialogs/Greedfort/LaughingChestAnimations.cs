/*
 * Animation identifiers for the laughing chest in a dialog, numbered explicitly from 1 to 16 with
 * no gaps.
 */
namespace StaticData.Dialogs.Greedfort
{
  public enum LaughingChestAnimations
  {
    Idle = 1,
    Jump = 2, 
    Laugh1 = 3,
    Laugh2 = 4,
    Laugh3 = 5,
    Laugh4 = 6,
    Laugh5 = 7,
    Laugh6 = 8,
    Laugh7 = 9,
    Laugh8 = 10,
    Talk1 = 11,
    Talk2 = 12,
    Talk3 = 13,
    Talk4 = 14,
    JumpBack = 15,
    Spit = 16
  }
}
