/*
 * Tracks active quests. Setting a step, completing and declining each take a QuestId, and
 * listeners can subscribe to the Changed, Completed and Declined events.
 */
using System;
using System.Collections.Generic;

namespace CodeBase.Gameplay.Quests
{
    public interface IQuestService
    {
        event Action Changed;
        void SetActiveQuestStep(QuestId questId, QuestStepId stepId);
        List<Quest> GetAllActiveQuests();
        void SetQuestComplete(QuestId questId);
        void SetQuestDecline(QuestId questId);

        event Action<QuestId> Completed;
        event Action<QuestId> Declined;
    }
}
