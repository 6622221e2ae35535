/*
 * Completed-step history for one quest, which QuestService adds to in finishing order.
 */
using System.Collections.Generic;

namespace CodeBase.Gameplay.Quests
{
  public class QuestStepByStep
  {
    public QuestId Id;
    public List<QuestStep> CompletedStep;

    public QuestStepByStep(QuestId id, List<QuestStep> completedStep)
    {
      Id = id;
      CompletedStep = completedStep;
    }
  }
}
