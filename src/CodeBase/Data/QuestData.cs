/*
 * Holds the active and completed quests; HasActive tests whether any active quest carries the
 * given id.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Quests;

namespace CodeBase.Data
{
  public class QuestData
  {
    public List<Quest> ActiveQuests = new();
    public List<QuestStepByStep> CompletedQuests = new();
    public bool HasActive(QuestId id) => ActiveQuests.Exists(x => x.Id == id);
  }
}
