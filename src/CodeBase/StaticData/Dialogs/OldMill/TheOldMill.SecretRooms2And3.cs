/*
 * Registers the scripted stage dialogs for the mill forest secret rooms and their cube and dice
 * puzzles in a DialogRepository. Every method makes a single AddStageDialogScenario call that
 * pairs a scenario id with an ordered list of steps. The steps are spoken lines with a speaker, a
 * text, a line key and a seconds value, plus pauses, camera moves and actions on scene objects
 * looked up by string names such as "chest" or "puzzleContainer". The puzzle scenarios also call
 * gameplay components on those objects, and one intro branches on whether the player holds a
 * puzzle part.
 */
using Assets.CodeBase.StaticData.Dialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using CodeBase.Gameplay.Managers.Loot.ItemTransformation;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using View.Controllers.Items.Trade;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.EntityIds.ItemPrototypeId;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.OldMill {
    public partial class TheOldMill {
        /// <summary>
        /// Plays when the room 2 gravity puzzle is solved: a remark, then the camera shows the
        /// chest opening, then moves to "puzzleContainer". ChangeSize runs before DropItems in the
        /// step list, so the size change is applied before the container's contents are dropped.
        /// Both lambdas call GetComponent and use the result directly, so "puzzleContainer" must
        /// carry both ChangeItemSizeBehaviour and ConstrainedInventory. RestoreCamera comes only
        /// after the final unskippable pause, so the camera stays on the container until the drop
        /// has played out.
        /// </summary>
        private static void AddMillForestSecretRoom2GravityPuzzleSolved(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom2GravityPuzzleSolved,
                ScenarioExtensions.Says("imp", "So... what does it do, exactly?", "grump_1", seconds: 2f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("chest"),
                UnskippableSilenceFor(1f),
                ScenarioExtensions.Opens("chest"),
                SilenceFor(1f),
                ScenarioExtensions.GetsCameraFocus("puzzleContainer"),
                UnskippableShortSilence,
                ScenarioExtensions.Executes("puzzleContainer", x => x.GetComponent<ChangeItemSizeBehaviour>().ChangeSize()),
                ScenarioExtensions.Executes("puzzleContainer", x => x.GetComponent<ConstrainedInventory>().DropItems()),
                UnskippableSilence,
                RestoreCamera,
                ShortSilence,
                ScenarioExtensions.Says("imp", "Did it just... shrink it?", "puzzled_1", seconds: 1.9f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// A lore note read line by line, with a ShortSilence after every line. The seconds value
        /// grows with the length of the text, from 1.2 for the short opener to 3.8 for the longest
        /// quoted passage.
        /// </summary>
        private static void AddMillForestSecretRoom2Note1(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom2Note1,
                ScenarioExtensions.Says("imp", "Charts, schematics, formulas...", "lore_intro", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...Despite any amounts of experiments, the result is always same...'", "lore_1", seconds: 2.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "These are the same logs?.. But it seems there's more now.", "lore_interlude", seconds: 2.6f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...Curvature response of stress-energy tensor... not equivalent to accelerating gradient of the field...'", "lore_2", seconds: 3.8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...None of other values doesn't seem to provide such a tendency. Leaving valid only The Constant.'", "lore_3", seconds: 3.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...", "silence", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "The heck they are talking about?..", "lore_outro", seconds: 2.2f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// A second room 2 note, built like the first. Two ShortSilence steps in a row after the
        /// third quote give a longer pause before the closing reaction.
        /// </summary>
        private static void AddMillForestSecretRoom2Note2(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom2Note2,
                ScenarioExtensions.Says("imp", "Papers, more of diary entries...", "lore_intro", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Bla-bla-bla... '...proved to be useful...'", "lore_1", seconds: 2.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...Brotherhood definitely could utilize the immense possibilities it opens...'", "lore_2", seconds: 2.9f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...although shifting research focus to something else. But what?..'", "lore_3", seconds: 3.2f),
                ShortSilence,
                ShortSilence,
                ScenarioExtensions.Says("imp", "The Brotherhood is literally everywhere!", "lore_outro_1", seconds: 1.7f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I can't even begin to describe how violently primal that makes me!", "lore_outro_2", seconds: 2.6f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// A letter read aloud. The escaped \" sequences put literal double quotes around the
        /// letter's wording inside the spoken text. The two interlude lines both use 2.7 seconds
        /// even though their texts differ in length.
        /// </summary>
        private static void AddMillForestSecretRoom2Letter(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom2Letter,
                ScenarioExtensions.Says("imp", "A quite worn letter. And... stains?", "letter_intro", seconds: 1.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "It reads: \"Fishermen Town. 8 days...\"", "letter_1", seconds: 2.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"Keep your word and show me what u've got. Better be more than just fancy words or I'll end ya.\"", "letter_2", seconds: 3.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...", "silence", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Dice dammit, they didn't talk about any treasures!", "letter_interlude_1", seconds: 2.7f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Ugh! Lovebirds.", "letter_interlude_2", seconds: 2.7f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// The shortest scenario here: a single description line followed by one pause.
        /// </summary>
        private static void AddMillForestSecretRoom2Portrait(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom2Portrait,
                ScenarioExtensions.Says("imp", "...that 'obey or I will destroy you' stare...", "describe", seconds: 1.8f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// The room 3 letter follows the same intro, reading, silence and interlude layout as the
        /// room 2 letter. It also reuses that letter's line keys.
        /// </summary>
        private static void AddMillForestSecretRoom3Letter(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom3Letter,
                ScenarioExtensions.Says("imp", "It's another letter?", "letter_intro", seconds: 1.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "It reads...", "letter_1", seconds: 1.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Ummmm, I'm... I'm not reading that out loud.'", "letter_2", seconds: 2.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...", "silence", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "No, don't even ask, if you want to - check in your inventory.", "letter_interlude_1", seconds: 2.7f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// Unlike the other scenarios in this file, this list ends on a spoken line with no
        /// trailing ShortSilence.
        /// </summary>
        private static void AddMillForestSecretRoom3Portrait(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom3Portrait,
                ScenarioExtensions.Says("imp", "Great, now I can't look at her without blushing.", "blush_1", seconds: 1.8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...Shut up.", "blush_2", seconds: 1.8f)
            );
        }

        /// <summary>
        /// Opening dialog for the three cube gravity dice puzzle, which needs
        /// StormForest3PuzzlePart before it can start. The player is offered only "accept" without
        /// the part, and "accept" or "install" with it. Every choice in both branches finishes with
        /// ForceEnd.
        /// </summary>
        private static void AddMillForest3CubesGravityDicePuzzleIntro(DialogRepository repo) {
            // Condition receives a delegate, so PlayerHas runs only when that delegate is invoked,
            // not once while the repository is filled. The player's inventory at that moment
            // decides the branch.
            var plHasNoPart = Condition(() => !PlayerHas(StormForest3PuzzlePart));
            // The exact negation of plHasNoPart. When both are checked against the same inventory,
            // exactly one of the two Then steps matches.
            var plHasPart = Condition(() => PlayerHas(StormForest3PuzzlePart));
            // The no-part branch comes first in the list. Because its only choice ends with
            // ForceEnd, a player without the part never reaches the install options.
            repo.AddStageDialogScenario(MillForest3CubesGravityDicePuzzleIntro,
                ScenarioExtensions.Says("imp", "Seems something's missing", "intro", seconds: 2f),
                ShortSilence,
                ScenarioExtensions.Then(plHasNoPart, () => new[] {
                    ScenarioExtensions.SaysOneOf("player",
                        ScenarioExtensions.ToPlayerLine("I'll see what I can do.", "intro_accept", () => new[] {ShortSilence, ForceEnd})
                    )
                }),
                ScenarioExtensions.Then(plHasPart, () => new[] {
                    ScenarioExtensions.SaysOneOf("player",
                        ScenarioExtensions.ToPlayerLine("I'll see what I can do.", "r_accept", () => new[] {ShortSilence, ForceEnd}),
                        ScenarioExtensions.ToPlayerLine("Install the missing part", "r_install", () => new[] {
                            ScenarioExtensions.LosesItem("player", StormForest3PuzzlePart),
                            ShortSilence,
                            ScenarioExtensions.Activates("missingMirror"),
                            UnskippableSilenceFor(0.1f),
                            ScenarioExtensions.Appears("missingMirror"),
                            UnskippableShortSilence,
                            UnskippableShortSilence,
                            ScenarioExtensions.Executes("beamEmitter", emitter => {
                                // GetComponent returns null when the object has no
                                // DropletPuzzleBeamBulb, and TurnOn would then throw. The
                                // "beamEmitter" object must carry that component.
                                emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn();
                            }),
                            UnskippableShortSilence,
                            ScenarioExtensions.Executes("beamEmitter2", emitter => {
                                // The second emitter is switched on after one more short
                                // unskippable pause, so the two bulbs light one after the other.
                                // Then the droplet puzzle is activated, attack toggling is
                                // enabled, "uiInteractor" is permanently deactivated and progress
                                // is saved. All of this happens after LosesItem has removed the
                                // part and the mirror has appeared.
                                emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn();
                            }),
                            ScenarioExtensions.Executes("puzzle", droplet => droplet.gameObject.GetComponent<DropletPuzzleController>().Activate()),
                            ScenarioExtensions.ActivatesComponent<ToggleByAttack>("puzzle"),
                            ScenarioExtensions.DeactivatesPermanently("uiInteractor"),
                            ProgressSaves,
                            ForceEnd
                        })
                    )
                })
            );
        }
        
        /// <summary>
        /// Reward sequence for the three cube puzzle. The camera goes to a dedicated "cameraFocus"
        /// object rather than to the chest. The pause before Opens uses SilenceFor, while the pause
        /// after it is unskippable, so the chest opening plays before RestoreCamera.
        /// </summary>
        private static void AddMillForest3CubesGravityDicePuzzleSolved(DialogRepository repo) {
            repo.AddStageDialogScenario(MillForest3CubesGravityDicePuzzleSolved,
                ScenarioExtensions.Says("imp", "At least it could give us something useful.", "grump_1", seconds: 2f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                SilenceFor(1f),
                ScenarioExtensions.Opens("chest"),
                UnskippableSilenceFor(1f),
                RestoreCamera,
                ShortSilence,
                ScenarioExtensions.Says("imp", "Well, to be fair, it did.", "grump_2", seconds: 1.7f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// A two-option player menu. "*open container*" calls Open on the ConstrainedInventory of
        /// "puzzleContainer" and ends the scenario. "*step away*" only ends it.
        /// </summary>
        private static void AddMillForestSecretRoom3GravityDicePuzzleIntro(DialogRepository repo) {
            repo.AddStageDialogScenario(MillForestSecretRoom3GravityDicePuzzleIntro,
                ScenarioExtensions.SaysOneOfWithLoop("player", 1, () => new[] {
                    ScenarioExtensions.ToPlayerLine("*open container*", "library_open", () => new[] {
                        ScenarioExtensions.Executes("puzzleContainer", x => x.GetComponent<ConstrainedInventory>().Open()),
                        ForceEnd
                    }),
                    ScenarioExtensions.ToPlayerLine("*step away*", "puzzle_away", () => new[] {
                        ForceEnd
                    })
                })
            );
        }
        
        /// <summary>
        /// Built like the room 2 solved scenario, but with ChangeRarity in place of ChangeSize and
        /// no chest step. "puzzleContainer" must carry ChangeItemRarityBehaviour and
        /// ConstrainedInventory, or the GetComponent results would be null.
        /// </summary>
        private static void AddMillForestSecretRoom3GravityDicePuzzleSolved(DialogRepository repo) {
            repo.AddStageDialogScenario(MillForestSecretRoom3GravityDicePuzzleSolved,
                ScenarioExtensions.Says("imp", "Ughhhhh, how much more do we have to arrange those?", "grump_1", seconds: 2f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("puzzleContainer"),
                UnskippableShortSilence,
                ScenarioExtensions.Executes("puzzleContainer", x => x.GetComponent<ChangeItemRarityBehaviour>().ChangeRarity()),
                ScenarioExtensions.Executes("puzzleContainer", x => x.GetComponent<ConstrainedInventory>().DropItems()),
                UnskippableSilence,
                RestoreCamera,
                ShortSilence,
                ScenarioExtensions.Says("imp", "Oh. My. Dice. Did it just... Daaaaaamn.", "impressed_1", seconds: 2.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I'm <b>imp</b>ressed.", "impressed_2", seconds: 1.9f),
                ShortSilence
            );
        }
        
        /// <summary>
        /// The last lore note follows the same intro, three quotes and outro layout as the earlier
        /// notes, with a ShortSilence after each line.
        /// </summary>
        private static void AddMillForestSecretRoom3Note1(DialogRepository repo) {
            repo.AddStageDialogScenario(
                MillForestSecretRoom3Note1,
                ScenarioExtensions.Says("imp", "Charts and diagrams. This dude worked his ass down to the bone with all these studies!", "lore_intro", seconds: 2.8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...breakthrough!.. Superior Constant gives so much more!'", "lore_1", seconds: 2.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'...turning a 19th face to 20th affects the deepest layers of simulated reality itself.'", "lore_2", seconds: 3.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'The power resulting in such a metamorphosis is beyond anyone's grasp.'", "lore_3", seconds: 3.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Is he talking about?.. No, this can't be.", "lore_outro", seconds: 2.2f),
                ShortSilence
            );
        }
    }
}
