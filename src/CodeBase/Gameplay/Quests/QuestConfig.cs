/*
 * Design-time quest data: an id, a main flag and an ordered list of step configs.
 */
using System.Collections.Generic;

namespace CodeBase.Gameplay.Quests
{
  public class QuestConfig
  {
    public QuestId Id;
    public bool Main;
    public List<QuestStepConfig> Steps = new List<QuestStepConfig>();
  }
}
