/*
 * Holds public flags and two puzzle stage values with no logic. Every bool starts false, and each
 * stage starts at its enum's zero value until other code assigns it.
 */
namespace CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin
{
    public class PlaceOfOriginKnowledge
    {
        public bool IntroSeen;
        
        public bool FirstHeroDefeated;
        
        public bool UncleDown;
        public bool StorgzDown;
        public bool ApprenticeDown;
        public bool TormentressDown;

        public TheOriginFirstPuzzleStage FirstPuzzleStage;
        public bool FirstPuzzleSolvedSeen;

        public TheOriginSecondPuzzleStage SecondPuzzleStage;
        public bool SecondPuzzleSolvedSeen;
        
        public bool SunRoomSacrificedConvoTalked;
        public bool MoonRoomSacrificedConvoTalked;

        public bool LastGoodbyesSeen;
    }
}
