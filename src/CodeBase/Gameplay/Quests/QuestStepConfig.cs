/*
 * Describes a quest step. BuildFullTerm joins the quest, step and term, giving for example
 * "Quests/A/B_goal_C".
 */
namespace CodeBase.Gameplay.Quests
{
  public class QuestStepConfig
  {
    public QuestId QuestId;
    public QuestStepId Id;
    public string GoalDesignText;
    public string GoalTerm;

    public string BuildFullTerm() => 
      $"Quests/{QuestId}/{Id}_goal_{GoalTerm}"; 
  }
}
