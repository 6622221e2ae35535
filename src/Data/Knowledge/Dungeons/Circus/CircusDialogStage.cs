namespace Data.Knowledge.Dungeons.Circus
{
    public enum CircusDialogStage
    {
        None = 0,
        /// <summary>
        /// Stages rise in story order, so a higher value means later progress and numbers must stay
        /// stable.
        /// </summary>
        IntroSeen = 1, // we met ring master
        OutbreakQuestStarted = 2, // we said to bearwoman "we will take if sort it out" and got "show ring" 
        DealtWithBeasts = 3, // we calmed down tigers and bears and said this to bear girl, also get key
        OutbreakOutroSeen = 4, // we givem "circus ring" to bear woman, and she gave us entrance to bear area (vula)
        KidnappedAcrobatsSeen = 5, //dialog at magical switchboard
        MagicianDoorSeen = 6, // dialog at magician door
        CompereConfessionSeen = 7, // we left after conversation with compere
    }
}
