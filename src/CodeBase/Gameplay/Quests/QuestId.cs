/*
 * QuestId names quests with values 100 to 800 in steps of 100, plus Unknown at 0. QuestStepId
 * names the steps a quest can be on: Completed at 1 and the rest from 101 upward.
 */
namespace CodeBase.Gameplay.Quests
{
    public enum QuestId
    {
        /// <summary>
        /// In C#, 000 is a decimal literal, not octal, so Unknown is plain 0 and the default.
        /// </summary>
        Unknown = 000,

        UnclesTask = 100,
        OldSailorsTask = 200,
        ChesterTask = 300,
        SurvivorTruth = 400,
        LiarTask = 500,
        LibrariansTask = 600,
        RavensTask = 700,
        BestStudentsTask = 800
    }

    public enum QuestStepId
    {
        /// <summary>
        /// Unknown and None share the value 0, so they compare equal and converting 0 to text may
        /// give either name. A switch cannot have case labels for both, because they would be
        /// duplicates.
        /// </summary>
        Unknown = 00,
        /// <summary>
        /// A quest update with no step set carries 0, which the dialog controller reads as a decline.
        /// </summary>
        None = 0,
        /// <summary>
        /// Completed (1) is the only step below 101.
        /// </summary>
        Completed = 1,

        GoToGreedfortCircus = 101,
        DealWithBeasts = 102,
        ReturnToBeastMaster = 103,
        AskTheMagician = 104,
        TalkToCompere = 105,
        GoToCaves = 106,
        FindAcrobats = 107,
        DeliverMachinePart = 108,
        DefeatMorzok = 109,
        EscapeCaves = 110,
        Wishlist = 111,
        ReportToBeastMasterAboutSaved = 120,
        InvestigateMagiciansWagon = 121,
        StopTheMagician = 122,
        EscapeTheUworPrison = 130,
        ChaseKidnappedMandrik = 131,
        DefeatPaperDragon = 132,
        ReportFailToUncle = 140,
        FindUncle = 141,
        DefeatStorgz = 142,
        EscapeStorgz = 143,
        ExploreTheMill = 150,
        DefeatLeechPrince = 151,
        FindOutWhatHappenedToMiller = 152,
        MendMillersMind = 153,
        ChaseTheSolution = 160,
        DefeatStorgz2 = 161,
        MeetTheStudentInTheTownHall = 162,
        DefeatVerzilla = 163,
        CompleteTheSolution = 164,
        FindTheWayToTheDice = 170,
        SelectASacrifice = 171,
        FindTheWayToTheDice2 = 172,
        SelectASacrifice2 = 173,
        FindTheWayToTheDice3 = 174,
        DefeatTheFirstHero = 175,
        FindOldSailorsBrother = 201,
        WhatHappenedWithOldSailorsBrother = 202,
        TakeRewardOldSailorsBrother = 203,
        BringHeartToChester = 301,
        FindOutTheTruthAboutSurvivor = 401,
        BringDetailToTheLiar = 501,
        ExploreSecretRoom = 502,
        RetaliateForBetrayal = 503,
        HelpTheLibrarians = 601,
        HelpTheRavenAndUntransformed = 701,
        HelpTheBestStudent = 801
    }
}
