/*
 * Dialog stage data naming a quest, one of its steps, and a completion flag.
 */
using CodeBase.Gameplay.Quests;

namespace CodeBase.Gameplay.Dialogs.StageDialogs
{
    public class QuestUpdate
    {
        public QuestId QuestId;
        public QuestStepId QuestStepId;
        public bool Completed;
    }
}
