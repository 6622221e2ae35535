/*
 * Holds public flags and one dialog stage with no logic of its own, so any code holding the
 * instance sets them directly. Every bool starts false and Stage starts at WantsToTalk.
 */
namespace CodeBase.Data.Knowledge.Dungeons.FishermenTown
{
    public class FishermenTownKnowledge
    {
        /// <summary>
        /// This is the only field here whose starting value is set explicitly rather than left at
        /// its type's default.
        /// </summary>
        public OldSailorDialogStage Stage = OldSailorDialogStage.WantsToTalk;

        public bool WitchhunterStorgzDefeated;

        public bool KnightVSSlimeSeen;
        public bool KnightVSSlimeDefeated;
        
        public bool FisherTownTraderIntroSeen;

        public bool BHPriestIntroSeen;
        public bool BHPriestSaved;
        public bool BHPriestKilled;
        
        public bool MadProphetSeen;
        public bool SailorSaviourSeen;
        public bool ChesterIntroSeen;
        public bool ChesterFirstTime;
        public bool ChesterFinished;
        
        public bool SailorSaviourQuestTaken;
        public bool WitchHunterDefeated;
        public bool TormentressDefeated;
        public bool GhostShipIntroSeen;
        public bool PortraitRotated;
        public bool TormentressOutroStarted;
        
        public bool OnlyTormentressOutroCinematicNeeded;
    }
}
