/*
 * Exposes the choices and dialog knowledge from the saved progress data. It reads them live, so it
 * always reflects the current KnowledgeData.
 */
using Assets.CodeBase.Data;
using CodeBase.Data.Knowledge;
using Data.Knowledge;
using StaticData.Enums;
using StaticData.Enums.Types;

namespace Assets.CodeBase.Model
{
    public class KnowledgeWrapper
    {
        public readonly KnowledgeData Knowledge;

        public Choices Choices =>  Knowledge.Choices;
        public DialogKnowledge Dialogs => Knowledge.DialogKnowledge;

        public KnowledgeWrapper(ProgressData gameData)
        {
            Knowledge = gameData.KnowledgeData;
        }
    }
}
