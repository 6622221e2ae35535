/*
 * Phases of a held skill, numbered 1 to 3; None is 1.
 */
namespace View.Controllers.HoldingSkills
{
  public enum HoldingSkillState
  {
    None = 1,
    BeginHold = 2,
    EndHold = 3
  }
}
