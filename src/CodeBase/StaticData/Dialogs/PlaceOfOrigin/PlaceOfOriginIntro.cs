/*
 * Registers the scripted dialog scenarios of the place-of-origin stage into a DialogRepository,
 * each built as an ordered sequence of DialogLine steps such as speech, silences, camera focus,
 * object activation and knowledge updates. Branches use ScenarioExtensions.Then with conditions
 * wrapped as lambdas over DialogRepository.Player, so each condition reads the player's state when
 * it is invoked, not when the scenario is registered. The scenes share state through the player's
 * knowledge: the FishermanTown choice TormentressSaved, the PlaceOfOrigin choices FirstPuzzleIsSun
 * and FirstPuzzleIsMoon, and the FirstPuzzleStage and SecondPuzzleStage values. The sun room start
 * writes these values, and the sacrifice dispatcher reads them to pick the follow-up scene.
 */
using System;
using Assets.CodeBase.Enums;
using Assets.CodeBase.Model;
using Assets.CodeBase.Model.StageModel;
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Data.Knowledge.Dungeons;
using CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin;
using CodeBase.Gameplay.Quests;
using Com.LuisPedroFonseca.ProCamera2D;
using Gameplay.Dialogs.StageDialogs;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
    public partial class PlaceOfOrigin
    {
        /// <summary>
        /// Entry point that fills the repository with every scenario of this stage by calling one
        /// builder after another; each builder takes the same repo and adds its scenario to it.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            // The arrival scene is registered first; it ends by setting the IntroSeen knowledge
            // flag and the FindTheWayToTheDice quest step.
            AddPOIntro(repo);

            // The sacrifice dispatcher and the room scenes that follow it share the puzzle-stage
            // knowledge, so their conditions and the stage values they write must stay consistent
            // with one another.
            AddPOSacrificeDialogs(repo);
            AddPOSunRoomSacrificeStart(repo);
            AddPOSunRoomSolved(repo);
            AddPOMoonRoomSacrificeStart(repo);
            AddPOMoonRoomSolved(repo);
            AddPOSunRoomMechanisms(repo);
            AddPOSunRoomsacrificedConvo(repo);
            AddPOMoonRoomStatue(repo);
            AddPOMoonRoomSacrificedConvo(repo);
            AddPOLastGoodbyes(repo);
            
            // Each remaining builder is called once, so each scenario is registered a single time
            // per AddTo call.
            AddPOGreedRoomOpens(repo);

            AddFirstHeroBossIntro(repo);
            AddFirstHeroBossFightOnRespawn(repo);
            AddFirstHeroBossOutro(repo);
        }
        
        /// <summary>
        /// Builds the arrival scene: camera cinematic, the party's reactions, an optional exchange
        /// with the tormentress, then the imp's explanation, followed by a quest step update, a
        /// knowledge flag and a progress save.
        /// </summary>
        private static void AddPOIntro(DialogRepository repo)
        {
            // Two complementary conditions on whether the FishermanTown choices contain
            // TormentressSaved; for any given player state exactly one of them holds, so only one
            // of the two tormentress branches in the scene can apply.
            var If = new
            {
                TormentressNotSaved = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved)),
                TormentressSaved = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved))
            };

            // When the tormentress was not saved, she is permanently deactivated before the
            // cinematic starts, so she is never seen on stage; when she was saved, the middle
            // branch adds her lines with the apprentice. The cinematic component is started and
            // then stopped after an 11.1-second unscaled silence, and only then is "darkness"
            // removed and the camera moved. At the end, the quest step and IntroSeen flag are
            // placed before ProgressSaves, so the knowledge change comes ahead of the save step in
            // the sequence.
            repo.AddStageDialogScenario(Assets.CodeBase.StaticData.EntityIds.DialogScenarioId.POIntro,
                ScenarioExtensions.Then(If.TormentressNotSaved, () => new DialogLine[]
                {
                    ScenarioExtensions.DeactivatesPermanently("tormentress")
                }),
                
                ScenarioExtensions.Executes("cinematic", 
                        x => x.GetComponent<ProCamera2DCinematics>().Play()),
                
                DialogRepository.UnscaledSilenceFor(11.1f),
                ScenarioExtensions.Executes("cinematic", 
                    x => x.GetComponent<ProCamera2DCinematics>().Stop()),
                DialogRepository.UnscaledSilenceFor(2f),
                
                ScenarioExtensions.DeactivatesPermanently("darkness"),
                ScenarioExtensions.GetsCameraFocus("cameraFocusCenter"),

                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Ugh, so. Everyone have their limbs intact?",
                    "intro_limbs_1", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocusLeft"),
                ScenarioExtensions.Says("storgz", "...I hate portals.",
                    "intro_limbs_1"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("uncle", "Where the hell are we?",
                    "where_loc_1", 1.3f),
                
                DialogRepository.ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocusRight"),
                ScenarioExtensions.Says("apprentice", "We... alive? What happened?!",
                    "what_happened"),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Then(If.TormentressSaved, () => new DialogLine[]
                {
                    ScenarioExtensions.TurnsTo("apprentice", "tormentress"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("apprentice", "Are you all right, my...  my love?",
                        "are_you", 3f),
                    DialogRepository.SilenceFor(0.2f),
                    ScenarioExtensions.Says("tormentress", "Ughu, I'm still mad at you to return to pet name terms.",
                        "too_fast", 2.2f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("tormentress", "But I am still kicking.",
                        "i_am"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("tormentress", "So, what caused the shitstorm?",
                        "shitstorm", 1.8f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Turns("apprentice", true),
                    DialogRepository.ShortSilence
                }),

                ScenarioExtensions.GetsCameraFocus("cameraFocusCenter"),
                ScenarioExtensions.Says("imp",
                    "Remember we <i>suspected</i> the fucker ate his own imp?",
                    "ate", 2.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Well, now we <i><b>know</b></i> he did.",
                    "know", 1.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "Under attack he activated an incredible amount of artifacts.",
                    "attack", 2.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "That... <i>curse</i>... it targeted specifically me! Only me!",
                    "targeted_only_me", 2.7f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "I've never... it started to... <shake a=0.05 f=1.6>E-eat me</shake>...",
                    "me_too", 3.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "I... I...",
                    "mumbles", 1.2f),
                DialogRepository.ShortSilence,

                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "I did the only thing I could think of! And... activated the Solution.",
                    "solution", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "A-a-and it worked. Sort of.",
                    "in_a_way", 1.8f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Says("imp", "Welcome to my home! Get yourselves comfortable, eheh.",
                    "home", 2.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "Well, more precisely, we're <i>under</i> my home.",
                    "under", 2.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "The meta-continuum coordinates start and end here, singularity of... Uuugh, nevermind.",
                    "continuum", 3.4f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "It's your world's ORIGIN, ok?",
                    "origin_1", 1.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp",
                    "And why the hell did you guys keep calling it \"Arcanum\" - I have no idea.",
                    "origin_2", 3.2f),

                ScenarioExtensions.GetsCameraFocus("cameraFocusLeft"),
                DialogRepository.ShortSilence,

                ScenarioExtensions.Says("uncle", "Yeah-yeah, meta-shmeta, who cares?!",
                    "meta", 1.8f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("uncle",
                    "I'm glad you're okay, old bud, but where's our bad guy?",
                    "where", 2.2f),
                DialogRepository.ShortSilence,

                ScenarioExtensions.GetsCameraFocus("cameraFocusCenter"),
                ScenarioExtensions.Says("imp",
                    "I have a nausea-inducing feeling he's already up there.",
                    "bad_news", 2f),
                DialogRepository.ShortSilence,

                DialogRepository.SetQuestStep(QuestId.UnclesTask, 
                    QuestStepId.FindTheWayToTheDice),
                DialogRepository.RestoreCamera,

                DialogRepository.Knowledge(x =>
                    x.Knowledge.DialogKnowledge.PlaceOfOrigin.IntroSeen = true),
                DialogRepository.ProgressSaves
            );
        }
        
        /// <summary>
        /// Builds the dispatcher scenario that, on each run, chooses which sacrifice-related
        /// follow-up to play from the recorded puzzle stages and the "seen" flags.
        /// </summary>
        private static void AddPOSacrificeDialogs(DialogRepository repo)
        {
            // Puzzle conditions compare FirstPuzzleStage and SecondPuzzleStage against their stage
            // values. The two "SolvedAndNotObserved" conditions also require FirstPuzzleSolvedSeen
            // or SecondPuzzleSolvedSeen to be false, so each solved scene qualifies only until its
            // seen flag is set. The tormentress conditions here also require TormentressSaved, so
            // they are false whenever she was not saved.
            var If = new
            {
                TormentressSaved = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved)),
                TormentressNotSaved = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved)),
                FirstPuzzleSeenStage = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSeen),
                FirstPuzzleSolvedAndNotObserved = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSolved &&
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleSolvedSeen),
                SecondPuzzleSeenStage = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSeen),
                SecondPuzzleSolvedAndNotObserved = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSolved &&
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleSolvedSeen),
                BothPuzzlesSolved = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.SecondPuzzleStage == TheOriginSecondPuzzleStage.SecondPuzzleSolved &&
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.FirstPuzzleStage == TheOriginFirstPuzzleStage.FirstPuzzleSolved),
                ApprenticeNotDown = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown),
                ApprenticeDown = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.ApprenticeDown),
                UncleNotDown = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.UncleDown),
                StorgzNotDown = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.StorgzDown),
                TormentressNotDown = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) &&
                    !DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.TormentressDown),
                TormentressDown = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.FishermanTown.Contains(Choice.TormentressSaved) &&
                    DialogRepository.Player.Knowledge.Dialogs.PlaceOfOrigin.TormentressDown),
                FirstPuzzleIsSun = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)),
                FirstPuzzleIsMoon = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon))
            };

            // As in the intro, an unsaved tormentress is deactivated first. The branches are
            // separate Then steps listed in a fixed order, so more than one condition can hold at
            // the same time. For example, with FirstPuzzleStage at FirstPuzzleSolved,
            // FirstPuzzleSolvedSeen false and SecondPuzzleStage at SecondPuzzleSeen, both the
            // second pre-mismatch branch and the FirstPuzzleSolved branch qualify, and they appear
            // in that order.
            repo.AddStageDialogScenario(Assets.CodeBase.StaticData.EntityIds.DialogScenarioId.POSacrificeDialogs,
                ScenarioExtensions.Then(If.TormentressNotSaved, () => new DialogLine[]
                {
                    ScenarioExtensions.DeactivatesPermanently("tormentress")
                }),
                ScenarioExtensions.Then(If.FirstPuzzleSeenStage,
                    DialogRepository.PODialog_FirstPuzzlePreMismatch),
                ScenarioExtensions.Then(If.SecondPuzzleSeenStage,
                    DialogRepository.PODialog_SecondPuzzlePreMismatch),
                ScenarioExtensions.Then(If.SecondPuzzleSolvedAndNotObserved,
                    SecondPuzzleSolved),
                ScenarioExtensions.Then(If.FirstPuzzleSolvedAndNotObserved,
                    FirstPuzzleSolved));
        }

        /// <summary>
        /// Builds the scene played on entering the sun room. The hero first moves, then one of two
        /// branches runs depending on whether a first puzzle has already been chosen.
        /// </summary>
        private static void AddPOSunRoomSacrificeStart(DialogRepository repo)
        {
            // FirstPuzzleSelected is true when either FirstPuzzleIsSun or FirstPuzzleIsMoon is
            // recorded; FirstPuzzleNotSelected is its exact negation, so exactly one of the two
            // branches applies for a given state.
            var If = new
            {
                FirstPuzzleSelected = DialogRepository.Condition(() =>
                    DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)
                    || DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon)),
                FirstPuzzleNotSelected = DialogRepository.Condition(() =>
                    !DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsSun)
                    && !DialogRepository.Player.Knowledge.Choices.PlaceOfOrigin.Contains(Choice.FirstPuzzleIsMoon))
            };

            // Trace: on a first arrival with neither choice recorded, the second branch explains
            // the sacrifice, activates "sacrificeDialogs", records FirstPuzzleIsSun, sets
            // FirstPuzzleStage to FirstPuzzleSeen and sets quest step SelectASacrifice. When a
            // first-puzzle choice is already recorded, the first branch instead sets
            // SecondPuzzleStage to SecondPuzzleSeen and quest step SelectASacrifice2. This makes
            // whichever room is entered first count as the first puzzle. Both branches end with
            // ProgressSaves followed by ForceEnd.
            repo.AddStageDialogScenario(Assets.CodeBase.StaticData.EntityIds.DialogScenarioId.POSunRoomSacrificeStart,
                DialogRepository.ShortSilence,
                DialogRepository.HeroMovesTo(1),

                ScenarioExtensions.Then(If.FirstPuzzleSelected, () => new DialogLine[]
                {
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "Oh fuuuck...",
                        "fuck", 1.1f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "See this Iron Maiden?..",
                        "iron_maiden"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "Kid... that's another one to sacrifice.",
                        "kid", 1.6f),
                    DialogRepository.ShortSilence,
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp",
                        "...It honestly sickens me to know <i>this</i> is right under my home.",
                        "bad_under_home", 2.1f),
                    DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.SecondPuzzleStage = TheOriginSecondPuzzleStage.SecondPuzzleSeen),
                    DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.SelectASacrifice2),
                    DialogRepository.ProgressSaves, 
                    DialogRepository.ForceEnd
                }),
                ScenarioExtensions.Then(If.FirstPuzzleNotSelected, () => new DialogLine[]
                {
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "Wow...",
                        "wow"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "Bad news, kid.",
                        "bad_news"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "This wretched place requires...",
                        "requires"),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "...a sacrifice. Someone has to be placed there, in that Iron Maiden.",
                        "sacrifice", 2.2f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "And it can't be you. We have yet to fight the First Hero.",
                        "you_cant", 2.7f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Says("imp", "I am really sorry.",
                        "sorry", 1.7f),
                    DialogRepository.ShortSilence,
                    ScenarioExtensions.Activates("sacrificeDialogs"),
                    DialogRepository.Knowledge(x => x.Choices.PlaceOfOrigin.Add(Choice.FirstPuzzleIsSun)),
                    DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSeen),
                    DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.SelectASacrifice),
                    DialogRepository.ProgressSaves,
                    DialogRepository.ForceEnd
                })
                );
        }
    }
}
