/*
 * Registers three fishermen village stage dialog scenarios on a dialog repository: the outro after
 * the witch hunter boss fight, the intro to the tormentress boss fight, and a scenario run on
 * respawn that settles the tormentress boss spawn. Each method passes one scenario id and an
 * ordered list of dialog lines to AddStageDialogScenario, so the argument order is the sequence of
 * the scenario. Branches come from Condition lambdas that read player knowledge or choices, and
 * Then wraps the lines that belong to a branch. The tormentress intro records the
 * TormentressIntroSeen choice that the respawn scenario tests, so those two scenarios share that
 * piece of player state.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// Builds the witch hunter outro. It opens with an achievement update for DefeatStorgz by 1
        /// and activates witchHunter, then holds through five unskippable silences before the hero
        /// moves. Player choices use SaysOneOf: each ToPlayerLine option carries a voice key and a
        /// lambda giving the reply lines for that option. Scene objects are swapped right after
        /// Blackout steps: uncleInCarriage is permanently deactivated and uncle activated; later
        /// witchHunter is removed. At the end the UnclesTask quest moves to
        /// MeetTheStudentInTheTownHall, uncle is permanently deactivated and PrisonCarriage is
        /// activated.
        /// </summary>
        private static void AddWitchHunterBossOutro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
        {
            // Condition on the ImpEatingBastard knowledge flag; it gates only the "First Hero ate
            // his own Imp" player option further down. The flag is read whenever the condition
            // invokes the lambda, not when this variable is assigned.
            var branch = Condition(() => Player.Knowledge.Dialogs.UndefeatableChallenge.ImpEatingBastard);

            repo.AddStageDialogScenario(FisherTownWitchHunterBossOutro,
                Execute(_ => { Assets.Entitas.CreateEntity.AsAchievementUpdate(Assets.CodeBase.StaticData.EntityIds.AchievementTypeId.DefeatStorgz, 1); }),
                ScenarioExtensions.Activates("witchHunter"),
                UnskippableSilence,
                UnskippableSilence,
                UnskippableSilence,
                UnskippableSilence,
                UnskippableSilence,
                HeroMovesTo(1),
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.Says("imp", "And <b>stay. Down.</b>", "intro_01", 1.5f),
                ScenarioExtensions.Says("witchHunter", "<wiggle a=0.5>Huff... Huff...</wiggle>", "huff", 1.7f, false),
                SilenceFor(1.5f),
                ImpInteracts(false),
                ScenarioExtensions.Says("imp", "Let's get you out of there.", "intro_02", 1.7f),
                ShortSilence,
                Blackout,
                ScenarioExtensions.DeactivatesPermanently("uncleInCarriage"),
                ScenarioExtensions.Activates("uncle"),
                UnscaledSilenceFor(1.5f),
                ScenarioExtensions.GetsCameraFocus("cameraFocus1"),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "I could've get out of it myself at any time!", "brag_01", 1.9f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Oi, Old Fart!", "intro_03", 1.7f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "Boy. It's good to see you so grown up.", "meet", 2.2f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.SaysOneOf("player",
                    "Did you ever consider telling me about the plan?".ToPlayerLine("1_bitter", () =>
                        new DialogLine[]
                        {
                            ScenarioExtensions.Says("imp", "Kid...", "1_bitter_reply_1", 0.8f),
                            ScenarioExtensions.GetsCameraFocus("cameraFocus1"),
                            ScenarioExtensions.Says("uncle", "I...", "1_bitter_reply_1", 1.7f),
                            ShortSilence
                        }),
                    "Glad to see you're okay.".ToPlayerLine("1_good", () =>
                        new DialogLine[]
                        {
                            ScenarioExtensions.GetsCameraFocus("cameraFocus1"),
                            ScenarioExtensions.Says("uncle", "Me too, boy, me too.", "1_good_reply_1", 1.2f),
                            ShortSilence,
                            ScenarioExtensions.Says("uncle", "I'm glad you understand I couldn't tell you then.", "1_good_reply_2", 1.8f),
                            ShortSilence,
                            ScenarioExtensions.Says("uncle", "But...", "1_good_reply_3", 0.8f),
                            ShortSilence
                        }),
                    "...".ToPlayerLine("1_sad", () =>
                        new DialogLine[]
                        {
                            ScenarioExtensions.GetsCameraFocus("cameraFocus1"),
                            ScenarioExtensions.Says("uncle", "You have all the rights to be mad at me.", "1_sad_reply_1", 1.7f),
                            ShortSilence
                        })),
                ScenarioExtensions.Says("uncle", "I'm sorry I didn't trust you - Miller's freedom was at stake.", "expo_1", 2.7f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "That First Bastard put a leash on him.", "expo_2", 1.7f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "Miller bound the leash to the Coin that I gave you.", "expo_3", 1.7f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "First Hero destroys the Coin - desrtoys the leash.", "expo_4", 1.9f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "We were sure Brotherhood destroys the artifacts!", "expo_5", 1.8f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.Says("imp", "They don't - we've found a lot of fake ones at Halfling Workshop.", "expo_1", 2.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Hired by Brotherhood to make them.", "expo_2", 1.6f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "Lies! I was present on countless ceremonies!", "expo_1", 2.2f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "We've just proved it, you eejit.", "expo_8", 1.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Right, and i definitely lie that the whole reason for the First Hero to put a leash on Miller...", "expo_3", 3.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Was to ensure the Old Mill would conduct a study on how to control the Arcanum.", "expo_3_1", 3.2f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "...", "silent", 1, false),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Oh, yeah, and you precious First Douchebag keeps all the artifacts for himself.", "expo_4", 2.7f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "How can your tongue even say such a thing?!", "expo_2", 2.2f),
                ShortSilence,
                branch.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.SaysOneOf("player",
                        "First Hero ate his own Imp.".ToPlayerLine("truthbomb_01", () =>
                        new DialogLine[]
                        {
                            ShortSilence,
                            ScenarioExtensions.Says("imp", "And that gave him power to store all the artifacts in his soul.", "truthbomb_01", 2.7f),
                            ShortSilence,
                            ScenarioExtensions.Says("imp", "So he must have gathered a fuckton of artifacts.", "truthbomb_02", 1.7f),
                            ShortSilence
                        })),
                }),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Hoooo, looks like your master was the ultimate betrayer from the start!", "truthbomb_03", 2.7f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "I would've known, if anything like that happened!", "expo_3", 2.4f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "You're just First Hero's guard <shakeall>dog</shakeall>!", "expo_6", 1.7f),
                ScenarioExtensions.Says("imp", "Just like you know about First Hero's brother, betrayed by him?", "expo_6", 2.5f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "Lies, again! His brother was using forbidden artifacts and was rightfully executed!", "expo_4", 2.7f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "We've met him. Or rather the thing he's become. In Uwor Prsion.", "expo_7", 2.5f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "That's... No.", "expo_5", 0.9f),
                ShortSilence,
                ScenarioExtensions.Says("witchHunter", "Imp's words are never to be trusted.", "expo_6", 2.1f),
                ShortSilence,
                Blackout,
                ScenarioExtensions.DeactivatesPermanently("witchHunter"),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Ugh, I'd rather talk to wall than to him.", "outro_1", 1.7f),
                ScenarioExtensions.GetsCameraFocus("cameraFocus1"),
                ScenarioExtensions.SaysOneOf("player",
                        "We are chasing Miller's Best Student, who stole the Solution for the Arcanum.".ToPlayerLine("truthbomb_02", () =>
                        new DialogLine[]
                        {
                            ScenarioExtensions.Says("imp", "To make sure the First Pain In The Ass doesn't get it.", "truthbomb_04", 2.1f),
                            ShortSilence
                        })),
                ScenarioExtensions.Says("uncle", "Boy. You've proven you are more than capable to fight on your own.", "outro_1", 2.8f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "But let your old uncle has his last fight left in him!", "outro_2", 1.9f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "I need armor and a weapon.", "outro_3", 1.5f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.SaysOneOf("player",
                    "I have some spare ones.".ToPlayerLine("1_give", () =>
                    new DialogLine[]
                    {
                        ScenarioExtensions.Says("uncle", "If they fit you... I'm a bit out of shape, he-he.", "1_give_reply_1", 1.9f),
                        ShortSilence
                    }),
                    "...".ToPlayerLine("1_silent", () =>
                    new DialogLine[]
                    {
                        ShortSilence
                    })),
                ScenarioExtensions.Says("uncle", "I'll go scout for them.", "outro_03", 1.4f),
                ShortSilence,
                ScenarioExtensions.Says("uncle", "You two scamper ahead, we'll meet at the town hall.", "outro_04", 1.7f),
                ShortSilence,
                SetQuestStep(QuestId.UnclesTask, QuestStepId.MeetTheStudentInTheTownHall),
                Blackout,
                ScenarioExtensions.DeactivatesPermanently("uncle"),
                ScenarioExtensions.Activates("PrisonCarriage")
                );
        }

        /// <summary>
        /// Builds the tormentress intro. The tormentress first turns to apprenticeWounded and the
        /// camera focuses there. After the apprentice's last line the hero moves, UnclesTask is set
        /// to DefeatVerzilla, and RestoreCamera runs before the imp speaks. The tormentress then
        /// turns to the player for her threats. Near the end a Knowledge step adds
        /// Choice.TormentressIntroSeen to the FishermanTown choices, which is what
        /// AddTormentressBossFightOnRespawn checks. She becomes hostile only after that choice is
        /// recorded, and ProgressSavesWithoutPosition is the last step.
        /// </summary>
        private static void AddTormentressBossIntro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
        {
            // Shouts is used for the tormentress's first reply, while her later threats go through
            // Says even though their text is in capitals.
            repo.AddStageDialogScenario(FisherTownTormentressBossIntro,
                ScenarioExtensions.TurnsTo("tormentress", "apprenticeWounded"),
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ShortSilence,
                ScenarioExtensions.Says("apprenticeWounded", "You don't understand!", "intro_1", 1.4f),
                ShortSilence,
                ScenarioExtensions.Says("apprenticeWounded", "I was trying to do something far more important than me or you...",
                    "intro_2", 1.8f),
                ShortSilence,
                ScenarioExtensions.Shouts("tormentress", "I NEVER UNDERSTAND, DO I?!", "intro_1", 2f),
                ShortSilence,
                ScenarioExtensions.Says("apprenticeWounded", "I'm so, so sorry! But, please, let me try to fix at least you!",
                    "intro_3", 1.8f),
                HeroMovesTo(1),
                SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatVerzilla),
                RestoreCamera,
                ShortSilence,
                ScenarioExtensions.Says("imp", "Hey, fish lady, we didn't finish our dance!", "dance", 2.1f),
                ShortSilence,
                ScenarioExtensions.Turns("tormentress", ToPlayer),
                ScenarioExtensions.Says("tormentress", "YOU AGAIN?!", "threat_1", 1.1f),
                ShortSilence,
                ScenarioExtensions.Says("tormentress", "I WILL CRUSH <i>YOU</i> NOW, AND THEN FINALLY I'LL HAVE MY REVENGE!", "threat_2", 2.1f),
                ShortSilence,
                Knowledge(x => x.Choices.FishermanTown
                .AddUnique(Choice.TormentressIntroSeen)),
                ScenarioExtensions.BecomesHostile("tormentress", true),
                ProgressSavesWithoutPosition);
        }

        /// <summary>
        /// Builds the respawn scenario that settles the boss spawn point from two pieces of state:
        /// whether the intro choice was recorded and whether the TormentressDefeated flag is set.
        /// Cases traced: intro not seen gives a block that is only ForceEnd. Intro seen and
        /// tormentress defeated gives a block that permanently deactivates bossSpawn and then
        /// ForceEnd. Intro seen and not defeated leaves only the unconditioned step that
        /// permanently deactivates tormentressStartDialogZone and the negative block that activates
        /// bossSpawn.
        /// </summary>
        private static void AddTormentressBossFightOnRespawn(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
        {
            // True once the TormentressDefeated knowledge flag is set; its block removes bossSpawn
            // permanently.
            var branch = Condition(() => Player.Knowledge.Dialogs.FishermenTown.TormentressDefeated);
            // Exact complement of branch, since both read the same flag and this one negates it,
            // so at most one of the two blocks applies on any run.
            var branchNegative = Condition(() => !Player.Knowledge.Dialogs.FishermenTown.TormentressDefeated);
            // Tests PlayerChoices for TormentressIntroSeen, the choice only
            // AddTormentressBossIntro records here; before the intro has played this case comes
            // first.
            var branchNotIntroSeen = Condition(() => !PlayerChoices.Contain(Choice.TormentressIntroSeen));

            // Step order matters here: the intro-not-seen check sits ahead of every other step,
            // and the defeated check sits ahead of the unconditioned removal of
            // tormentressStartDialogZone. The bossSpawn activation is the last step and depends on
            // the negative branch.
            repo.AddStageDialogScenario(FisherTownTormentressBossFightOnRespawn,
                branchNotIntroSeen.Then(() => new DialogLine[]{
                    ForceEnd}),
                branch.Then(() => new DialogLine[]{
                    ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
                    ForceEnd}),
                ScenarioExtensions.DeactivatesPermanently("tormentressStartDialogZone"),
                branchNegative.Then(() => new DialogLine[]    {
                    ScenarioExtensions.Activates("bossSpawn")
                })
                );
        }
    }
}
