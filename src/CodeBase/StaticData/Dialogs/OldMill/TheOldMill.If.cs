using System;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// The named conditions the liar's lines read as If.X; each is the same check
        /// AddMillForest3LiarIntro builds for itself, read anew each time it is asked.
        /// </summary>
        private static class If
        {
            public static readonly Func<bool> PlayerHasPart =
                DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.StormForest3PuzzlePart));
            public static readonly Func<bool> PlayerHasNoPart =
                DialogRepository.Condition(() => !DialogRepository.PlayerHas(ItemPrototypeId.StormForest3PuzzlePart));
            public static readonly Func<bool> QuestAgreed =
                DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarQuestAgreed);
            public static readonly Func<bool> QuestNotAgreed =
                DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarQuestAgreed);
        }
    }
}
