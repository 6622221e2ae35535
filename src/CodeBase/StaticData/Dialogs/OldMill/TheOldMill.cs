/*
 * Builds the mill area's stage dialog scenarios and stores them in a DialogRepository. AddTo is
 * the only public entry point. It calls one private builder per scenario. Each builder makes a
 * single repo.AddStageDialogScenario call with a DialogScenarioId and the scenario's entries,
 * passed as an argument list in order. Most entries come from extension helpers on a string actor
 * key, such as Says, Animates, Moves or DropsGold, or from static DialogRepository members such as
 * ShortSilence, SilenceFor and ForceEnd. The class holds no state, so the builders share nothing
 * except the repository passed in.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.BehaviourTree.Variables;
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Windows;
using CodeBase.Gameplay.Quests;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Fills the repository with every mill scenario, one builder call per DialogScenarioId.
        /// Calling it a second time on the same repository submits every id again, and
        /// AddStageDialogScenario decides what happens to those repeats. A new scenario is
        /// reachable only after its builder is called from here.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            // These calls follow the story path through the swamp, forest and stormforest,
            // including the boss and raven scenes. Blank lines below split the rest into puzzle,
            // secret room, transfer and library groups.
            AddMillEntranceIntro(repo);
            AddMillSwamp1Intro(repo);
            AddMillSwamp1NearPortal(repo);
            AddMillTransferNoHeart1Intro(repo);
            AddMillTransferNoHeart1Helmet(repo);
            AddMillSwamp2Intro(repo);
            AddMillSwamp2EntranceBacktrack(repo);
            AddLaughingChestCoinByCoin(repo);
            AddMillSwampForest1DeadGirl(repo);
            AddMillSwampForest1Backtrack(repo);
            AddMillTransferNoHeart2Guard(repo);
            AddMillSwamp3Intro(repo);
            AddMillSwamp3Different(repo);
            AddMillSwamp3BHCouncelor(repo);
            AddMillSwampForest2Girl(repo);
            AddMillSwampForest2Guy(repo);
            AddMillTransferNoHeart3Guard(repo);
            AddMillSwamp4Intro(repo);
            AddMillSwamp4ImpSuspense(repo);
            AddMillSwampBossIntro(repo);
            AddMillSwampBossExpo(repo);
            AddMillSwampBossOutro(repo);
            AddMillSwampBossFightOnRespawn(repo);
            AddMillForestEntrance(repo);
            AddMillForestImpRaven(repo);
            AddMillForest2UntransformedSeekingPart(repo);
            AddMillForest3LiarIntro(repo);
            AddMillForest3LiarOutro(repo);
            AddMillForest3LiarsTrap(repo);
            AddForestMasterRavenPart1(repo);
            AddForestMasterRavenPart2(repo);
            AddMillStormforestTrial1Outro(repo);
            AddForestMasterRavenPart3(repo);
            AddMillStormforestTrial2Outro(repo);

            // This group covers the first forest stage's droplet puzzle and the first secret room:
            // its puzzle, notes, letter and portrait.
            AddMillForest1DropletPuzzleHint(repo);
            AddMillForest1DropletPuzzleSolved(repo);
            AddMillForestSecretRoom1DropletPuzzleIntro(repo);
            AddMillForestSecretRoom1DropletPuzzleHint(repo);
            AddMillForestSecretRoom1DropletPuzzleSolved(repo);
            AddMillForestSecretRoom1Note1(repo);
            AddMillForestSecretRoom1Note2(repo);
            AddMillForestSecretRoom1Letter(repo);
            AddMillForestSecretRoom1Portrait(repo);

            // This group covers the second forest stage's droplet and gravity puzzles, each given
            // in two numbered pairs, and then the second secret room.
            AddMillForest2DropletPuzzle1Intro(repo);
            AddMillForest2DropletPuzzle1Solved(repo);
            AddMillForest2GravityPuzzle1Solved(repo);
            AddMillForest2DropletPuzzle2Intro(repo);
            AddMillForest2DropletPuzzle2Solved(repo);
            AddMillForest2GravityPuzzle2Solved(repo);
            AddMillForestSecretRoom2GravityPuzzleIntro(repo);
            AddMillForestSecretRoom2GravityPuzzleSolved(repo);
            AddMillForestSecretRoom2Note1(repo);
            AddMillForestSecretRoom2Note2(repo);
            AddMillForestSecretRoom2Letter(repo);
            AddMillForestSecretRoom2Portrait(repo);

            // This group covers the third secret room and the third forest stage's gravity dice
            // puzzle.
            AddMillForestSecretRoom3Letter(repo);
            AddMillForestSecretRoom3Portrait(repo);
            AddMillForest3CubesGravityDicePuzzleIntro(repo);
            AddMillForest3CubesGravityDicePuzzleSolved(repo);
            AddMillForestSecretRoom3GravityDicePuzzleIntro(repo);
            AddMillForestSecretRoom3GravityDicePuzzleSolved(repo);
            AddMillForestSecretRoom3Note1(repo);
            AddMillForestSecretRoom3Note2(repo);

            // The forest transfer scenarios for stages 2 and 3 are grouped on their own.
            AddMillForestTransfer2(repo);
            AddMillForestTransfer3(repo);

            // The library groups start with the raven greeting and the coin scenes, then the
            // library puzzle and its six pages.
            AddMillLibraryGreetingRaven(repo);
            AddMillLibraryCoinRaven(repo);
            AddMillLibraryCoin(repo);

            AddMillLibraryPuzzle(repo);
            AddMillLibraryPuzzleSolved(repo);
            AddLibraryPage1(repo);
            AddLibraryPage2(repo);
            AddLibraryPage3(repo);
            AddLibraryPage4(repo);
            AddLibraryPage5(repo);
            AddLibraryPage6(repo);

            // The remaining library scenes run up to the Master of the Mill boss fight. The boss
            // gets intro, outro and fight-on-respawn scenarios, the same three-part shape the
            // swamp boss has above.
            AddMillLibraryLibrarians(repo);
            AddMillLibraryRavenAndUntransformed(repo);
            AddMillLibraryRavenAndUntransformedHint(repo);
            AddMillLibraryMasterAndFirstHero1(repo);
            AddMillLibraryHoloTable(repo);
            AddMillLibraryMasterInLectureHall(repo);
            AddMillLibraryMasterAndUncle1(repo);
            AddMillLibraryCandle(repo);
            AddMillLibraryMasterAndUncle2(repo);
            AddMillLibraryMasterAndUncle3(repo);
            AddMillLibraryImpAfterWind(repo);
            AddMillMasterOfTheMillBossIntro(repo);
            AddMillMasterOfTheMillBossOutro(repo);
            AddMillMasterOfTheMillBossFightOnRespawn(repo);
        }

        /// <summary>
        /// Entry scenario for the mill. Besides the imp's lines, it also moves a quest forward.
        /// </summary>
        private static void AddMillEntranceIntro(DialogRepository repo)
        {
            // The SetQuestStep entry comes before any speech and sets UnclesTask to its
            // ExploreTheMill step. Each imp line is followed by a ShortSilence, and so is the last
            // one.
            repo.AddStageDialogScenario(DialogScenarioId.MillEntranceIntro,
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.ExploreTheMill),
                    "imp".Says("Finally, a friendly place!", "finally", 1.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("The Miller is a Headmaster here, and quite an old croaker.", "old_croaker", 2.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("But he is a true friend to your uncle.", "true_friend", 1.9f),
                    DialogRepository.ShortSilence,
                    "imp".Says("A mighty one, I say.", "mighty", 1.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Those crows are just a town fair trick to someone of his power.", "saved_by_crows", 3.2f),
                    DialogRepository.ShortSilence);
        }

        /// <summary>
        /// Two imp lines, each followed by a ShortSilence. Two of the lines here are indented one
        /// space further than the first; this has no effect on behavior.
        /// </summary>
        private static void AddMillSwamp1Intro(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwamp1Intro,
                "imp".Says("All right, this is... new.", "this_is_new", 1.5f),
                DialogRepository.ShortSilence,
                 "imp".Says("Eh, probably one of their weird experiments.", "weird_experiments", 2f),
                 DialogRepository.ShortSilence);
        }

        /// <summary>
        /// The shortest scenario shape: a single imp line followed by one ShortSilence.
        /// </summary>
        private static void AddMillSwamp1NearPortal(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwamp1NearPortal,
                 "imp".Says("This should bring us to a more heartfelt welcome, I hope.", "welcome", 2f),
                 DialogRepository.ShortSilence);
        }

        /// <summary>
        /// The angle-bracket shake tags sit inside the line text and are not part of the voice key.
        /// The first line wraps only one word in a tag with amplitude 0.15. The second line wraps
        /// the whole sentence at 0.1.
        /// </summary>
        private static void AddMillTransferNoHeart1Intro(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillTransferNoHeart1Intro,
                 "imp".Says("Ewww, just look at this <shake a=0.15>mess</shake>!", "this_mess", 1.8f),
                 DialogRepository.ShortSilence,
                 "imp".Says("<shake a=0.1>I can't believe the Miller let his apprentices stoop so low!</shake>", "lazy_apprentices", 3f),
                 DialogRepository.ShortSilence);
        }

        /// <summary>
        /// Two imp lines, each followed by a ShortSilence. The second line's text begins with two
        /// dots.
        /// </summary>
        private static void AddMillTransferNoHeart1Helmet(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillTransferNoHeart1Helmet,
                 "imp".Says("These Brotherhood buckets are a little nicer than the heads that usually wear them...", "brotherhood_buckets", 3.2f),
                 DialogRepository.ShortSilence,
                 "imp".Says("..but it's still not a good sign to find one.", "bad_sign", 2f),
                 DialogRepository.ShortSilence);
        }

        /// <summary>
        /// After the imp's question, SaysOneOf gives the player two answers. Each answer is built
        /// by ToPlayerLine from its text, a key ("accept" or "reject") and a delegate. The delegate
        /// returns the DialogLine array that plays after that answer, and only the chosen branch's
        /// lines follow. Both branches open with a ShortSilence and then a single imp reply.
        /// </summary>
        private static void AddMillSwamp2Intro(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwamp2Intro,
                "imp".Says("Do you also get a feeling we've already seen this or am I getting senile?", "getting_senile", 2.5f),
                DialogRepository.ShortSilence,
                "player".SaysOneOf(
                    "I'm getting a sense of that too.".ToPlayerLine("accept", ()=>
                        new DialogLine[]{DialogRepository.ShortSilence,
                            "imp".Says($"I don't like it.","dont_like_it", 1.2f)}),
                    "Well, you're ancient, can't it be both?".ToPlayerLine("reject", ()=>
                        new DialogLine[]{DialogRepository.ShortSilence,
                            "imp".Says($"Pfft, jokes on you, I'm younger than you for my kind.","jokes_on_you", 1.2f)})));
        }

        /// <summary>
        /// One imp line with no silence after it. The voice key here carries a numeric prefix,
        /// unlike the keys in most other scenarios.
        /// </summary>
        private static void AddMillSwamp2EntranceBacktrack(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwamp2EntranceBacktrack,
                "imp".Says($"Good thing you're not a magical girl, because that would be a different kind of adventure!", "01_not_a_magical_girl", 2.7f));
        }

        /// <summary>
        /// Scripted chest cutscene. The chest animates, speaks with a sound type, shows gold and
        /// then walks off. The laughingChest, focusPoint and lootPoint actor keys must name objects
        /// present in the stage. Timing comes only from the silence entries placed between actions.
        /// </summary>
        private static void AddLaughingChestCoinByCoin(DialogRepository repo)
        {
            // Gold drops add up to 1000: two drops of 100 early on, four drops of 100 in the
            // middle, then 120, 130 and 150. The lootPoint moves by (-2, 0) and later by (2, 0),
            // so its net offset is zero. The chest turns FromPlayer and later ToPlayer, and then
            // moves by (-1.8, 0) three times, about -5.4 along x in total. Says calls here pass a
            // sound type from Speech.SoundType: Custom1, Anger or Laugh. Only long_laughter and
            // short_laughter pass true for the boolean argument. The scenario ends with an
            // UnskippableSilenceFor(1f), then permanent deactivation of the chest, then ForceEnd.
            repo.AddStageDialogScenario(DialogScenarioId.MillLaughingChestGame,
                "laughingChest".Animates(1),
                "focusPoint".GetsCameraFocus(),
                DialogRepository.HeroMovesTo(1),
                DialogRepository.ShortSilence,
                "laughingChest".Animates(13),
                "laughingChest".Says($"I have something interesting prepared for you, <i>Hero</i>!","play_game", 1.8f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),
                DialogRepository.SilenceFor(3.5f),
                "laughingChest".Says($"You crave gold, sweet delicious gold, don't you?!","want_gold", 1.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),
                DialogRepository.SilenceFor(0.6f),
                "laughingChest".Animates(10),
                DialogRepository.SilenceFor(1.3f),
                "laughingChest".Animates(2),
                DialogRepository.SilenceFor(1f),
                "laughingChest".Animates(2),
                DialogRepository.SilenceFor(1f),
                "laughingChest".Animates(7),
                DialogRepository.SilenceFor(0.3f),
                "laughingChest".DropsGold(100),
                DialogRepository.SilenceFor(0.4f),
                "laughingChest".DropsGold(100),
                DialogRepository.SilenceFor(0.5f),
                "laughingChest".Says($"The rules are very simple!","rules_simple", 1.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),
                DialogRepository.SilenceFor(0.6f),
                "laughingChest".Animates(10),
                DialogRepository.SilenceFor(1.3f),
                "laughingChest".Says($"<shakeall a=0.03>Gold in one, death in the rest!</shakeall>","rules", 1.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),
                DialogRepository.SilenceFor(0.6f),
                "laughingChest".Animates(10),
                DialogRepository.SilenceFor(1.3f),

                "lootPoint".Moves(new UnityEngine.Vector3(-2, 0), 0.1f, 0.4f),

                "laughingChest".Animates(2),

                DialogRepository.SilenceFor(0.4f),

                "laughingChest".Turns(DialogRepository.FromPlayer),

                DialogRepository.SilenceFor(1f),

                "laughingChest".Animates(8),

                DialogRepository.SilenceFor(0.3f),

                "laughingChest".DropsGold(100),

                "laughingChest".Says("Bwaha-h!", "laugh_0", 0.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Anger),

                "laughingChest".Animates(1),

                DialogRepository.SilenceFor(0.4f),

                "laughingChest".Animates(8),

                DialogRepository.SilenceFor(0.3f),

                "laughingChest".DropsGold(100),

                DialogRepository.SilenceFor(0.2f),

                "laughingChest".Says("Ahhaha-ha-h!", "laugh_1", 0.4f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Laugh),

                "laughingChest".DropsGold(100),

                DialogRepository.SilenceFor(0.1f),

                "laughingChest".DropsGold(100),

                DialogRepository.SilenceFor(0.5f),

                "laughingChest".Animates(13),

                DialogRepository.SilenceFor(0.5f),

                "laughingChest".Says($"Live Or Die - your choice!","choice", 1.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),

                DialogRepository.SilenceFor(0.6f),

                "laughingChest".Animates(10),

                DialogRepository.SilenceFor(1.3f),

                DialogRepository.SilenceFor(0.3f),

                "laughingChest".Animates(2),

                DialogRepository.SilenceFor(0.4f),

                "laughingChest".Turns(DialogRepository.ToPlayer),

                DialogRepository.SilenceFor(1f),

                "lootPoint".Moves(new UnityEngine.Vector3(2, 0), 0.1f, 0.4f),

                "laughingChest".Animates(9),

                "laughingChest".Says("Hahh-hha-haa!", "laugh_2", 0.3f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Laugh),

                DialogRepository.SilenceFor(0.5f),

                "laughingChest".DropsGold(120),

                "laughingChest".Says("Blrgh-blaaah-ha-hah!", "laugh_3", 0.2f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Anger),

                DialogRepository.SilenceFor(0.2f),

                "laughingChest".DropsGold(130),

                "laughingChest".Says("Gold-a-ha-ha-blrgh-ha-ha!", "laugh_4", 0.5f, false, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Anger),

                DialogRepository.SilenceFor(0.2f),

                "laughingChest".DropsGold(150),

                DialogRepository.SilenceFor(0.5f),

                "laughingChest".Animates(10),

                "laughingChest".Says("Bwaha-ha-blrgh-bl-bl-hah!", "long_laughter", 1.2f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Laugh),

                DialogRepository.SilenceFor(0.3f),

                "laughingChest".Moves(new UnityEngine.Vector3(-1.8f, 0), 0.1f, 0.4f),

                "laughingChest".Animates(15),

                DialogRepository.SilenceFor(1.2f),

                "laughingChest".Animates(3),

                DialogRepository.SilenceFor(0.2f),

                "laughingChest".Says("Heh.", "short_laughter", 0.5f, true, Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType.Custom1),

                "laughingChest".Animates(1),

                DialogRepository.SilenceFor(0.4f),

                "laughingChest".Moves(new UnityEngine.Vector3(-1.8f, 0), 0.1f, 0.4f),

                "laughingChest".Animates(15),

                DialogRepository.SilenceFor(1f),

                "laughingChest".Moves(new UnityEngine.Vector3(-1.8f, 0), 0.1f, 0.4f),

                "laughingChest".Animates(15),

                DialogRepository.UnskippableSilenceFor(1f),

                "laughingChest".Animates(1),
                "laughingChest".DeactivatesPermanently(),

                DialogRepository.ForceEnd);
        }

        /// <summary>
        /// Two imp lines, then the alyonushka actor's lines with wiggle tags; the last line uses a
        /// fade tag. Silences of 1 to 1.5 seconds separate her lines. She then plays animation 2
        /// and waits through an UnscaledSilenceFor(2f) before the Executes callback runs.
        /// </summary>
        private static void AddMillSwampForest1DeadGirl(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwampForest1DeadGirl,
                "imp".Says("Why swamps always have to be so gross?","gross_1", 2.1f),
                DialogRepository.ShortSilence,
                "imp".Says("Why can't it be flowers, and sunshine for once!","gross_2", 2.1f),
                DialogRepository.ShortSilence,
                "alyonushka".Says("...", "exposition_1", 1f),
                DialogRepository.SilenceFor(1f),
                "alyonushka".Says("<wiggle a=0.15>*guest...*</wiggle>", "exposition_2", 1.2f),
                DialogRepository.SilenceFor(1f),
                "alyonushka".Says("<wiggle a=0.15>*... inviting...*</wiggle>", "exposition_3", 1.2f),
                DialogRepository.SilenceFor(1.5f),
                "alyonushka".Says("<wiggle a=0.15>*...*</wiggle>", "exposition_4", 0.7f),
                DialogRepository.SilenceFor(1f),
                "alyonushka".Says("<wiggle a=0.15>*...so nice...*</wiggle>", "exposition_5", 0.5f),
                DialogRepository.SilenceFor(1f),
                "alyonushka".Says("<fade>*...welcomed...*</fade>", "exposition_6", 1.7f),
                DialogRepository.SilenceFor(1.5f),
                "alyonushka".Animates(2),
                DialogRepository.UnscaledSilenceFor(2f),
                "alyonushka".Executes((x)=>{
                    // Turning on the actor's SelfDeactivate component requires that component to
                    // be present on the alyonushka object. Unity's GetComponent returns null when
                    // the component is missing, and setting enabled on null throws.
                    x.GetComponent<global::View.Components.SelfDeactivate>().enabled = true;
                }));
        }

        /// <summary>
        /// One imp line with no trailing silence, played when the player goes back through this
        /// area.
        /// </summary>
        private static void AddMillSwampForest1Backtrack(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MillSwampForest1Backtrack,
                "imp".Says("Also, if that isn't obvious by now - no, there were no swamps last time I've been here.", "1_no_swamps_before", 2.7f));
        }
    }
}
