/*
 * Holds public flags with no checks between them, so nothing prevents combinations such as a
 * ritual marked completed but never started. Each flag starts false and is set directly by other
 * code.
 */
namespace CodeBase.Data.Knowledge.Dungeons.TheOldMill
{
    public class OldMillKnowledge
    {
        public bool LeechPrinceDefeated;

        public bool MillForest1DropletPuzzleHintIntroSeen;
        public bool UntransformedSeekingPartIntroSeen;

        public bool SecretRoom1HintSeen;

        public bool StormForest2PuzzlePartReceived;

        public bool UntransformedLiarIntroSeen;
        public bool UntransformedLiarQuestAgreed;
        public bool UntransformedLiarPartGiven;

        public bool UntransformedLiarTrappedTheHero;
        public bool UntransformedLiarRetaliated;
        
        public bool RavenAndUntransformedIntroSeen;
        public bool RavenAndUntransformedRitualStarted;
        public bool DontTellRitual;
        public bool RavenAndUntransformedRitualCompleted;
        public bool RavenAndUntransformedRitualResult;

        public bool MasterOfTheMillDefeated;

        public bool ElectricTwinsDefeated;
        public bool UntransformedEffectsCompleted;

        public bool LibraryPuzzlePartFitted;

        public bool FirstTimeSeenMillLibraryLibrarians;

        public bool FirstTimeAfterPassPage1;
        public bool FirstTimeAfterPassPage2;

        /// <summary>
        /// These are four separate flags rather than a count, so pages can be marked in any order.
        /// </summary>
        public bool PassLibraryPage1;
        public bool PassLibraryPage2;
        public bool PassLibraryPage3;
        public bool PassLibraryPage4;
    }
}
