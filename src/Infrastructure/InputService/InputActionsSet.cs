/*
 * Declares the nineteen named InControl actions the player can trigger. InputService creates this
 * set and attaches the key, mouse and controller bindings to these fields.
 */
using InControl;

namespace Infrastructure.InputService
{
  public class InputActionsSet : PlayerActionSet
  {
    public readonly PlayerAction MoveRight;
    public readonly PlayerAction MoveLeft;
    public readonly PlayerAction Attack;
    public readonly PlayerAction Shield;
    public readonly PlayerAction Dodge;
    public readonly PlayerAction Skill1;
    public readonly PlayerAction Skill2;
    public readonly PlayerAction Skill3;
    public readonly PlayerAction Skill4;
    public readonly PlayerAction Item1;
    public readonly PlayerAction Item2;
    public readonly PlayerAction Item3;
    public readonly PlayerAction Item4;
    public readonly PlayerAction RubberMode;
    public readonly PlayerAction LockTarget;
    public readonly PlayerAction SwitchTargetRight;
    public readonly PlayerAction SwitchTargetLeft;
    public readonly PlayerAction HighlightLoot;
    public readonly PlayerAction SkipSpeechesInDialog;

    /// <summary>
    /// CreatePlayerAction adds each action to this set, and the readonly fields can only be
    /// assigned here in the constructor.
    /// </summary>
    public InputActionsSet()
    {
      MoveRight = CreatePlayerAction("MoveRight");
      MoveLeft = CreatePlayerAction("MoveLeft");
      Attack = CreatePlayerAction("Attack");
      Shield = CreatePlayerAction("Shield");
      Dodge = CreatePlayerAction("Dodge");
      Skill1 = CreatePlayerAction("Skill1");
      Skill2 = CreatePlayerAction("Skill2");
      Skill3 = CreatePlayerAction("Skill3");
      Skill4 = CreatePlayerAction("Skill4");
      Item1 = CreatePlayerAction("Item1");
      Item2 = CreatePlayerAction("Item2");
      Item3 = CreatePlayerAction("Item3");
      Item4 = CreatePlayerAction("Item4");
      RubberMode = CreatePlayerAction("RubberMode");
      LockTarget = CreatePlayerAction("LockTarget");
      SwitchTargetRight = CreatePlayerAction("SwitchTargetRight");
      SwitchTargetLeft = CreatePlayerAction("SwitchTargetLeft");
      // These two names contain spaces and differ from their field names, unlike all the other
      // actions.
      HighlightLoot = CreatePlayerAction("Highlight Loot");
      SkipSpeechesInDialog = CreatePlayerAction("Skip Speeches In Dialog");
    }
  }
}
