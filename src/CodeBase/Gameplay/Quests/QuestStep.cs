/*
 * Snapshots a step from its config when it becomes active, keeping the built localization term and
 * the design text as the fallback goal.
 */
namespace CodeBase.Gameplay.Quests
{
  public class QuestStep
  {
    public QuestId QuestId;
    public QuestStepId Id;
    public string GoalTerm;
    public string GoalFallback;
    
    public QuestStep(QuestId questId, QuestStepConfig stepConfig)
    {
      QuestId = questId;
      Id = stepConfig.Id;
      GoalFallback = stepConfig.GoalDesignText;
      GoalTerm = stepConfig.BuildFullTerm();
    }
  }
}
