/*
 * Registers the Old Mill's diary-note, forest-transfer, library raven, coin, door-puzzle and
 * library-page dialog scenarios in a DialogRepository, with one private static method per
 * scenario. Each method passes a scenario id and an ordered DialogLine array to
 * repo.AddStageDialogScenario. Spoken lines go through the local imp helper, which attaches the
 * DialogRepository.imp speaker, a text, a term key and a duration in seconds. Repository lines
 * such as silences, camera focus and restore, progress saves and forced ends sit between them,
 * alongside ScenarioExtensions actions on named stage entities like masterRaven and mirrorDoor.
 * Only the puzzle scenario picks its lines from live game state, and pages 1 to 4 end by giving a
 * page item.
 */
using Assets.CodeBase.StaticData.Dialogs;
using System.Linq;
using Assets.CodeBase.Gameplay.Dialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Logic.Input;
using Assets.CodeBase.Logic.Progress;
using Assets.CodeBase.Logic.Progress.Entries;
using Assets.CodeBase.Logic.WorldServices;
using Assets.CodeBase.StaticData.Dialogs.ForestLeakage;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase;
using CodeBase.StaticData.Dialogs.ForestLeakage;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;


namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Reads out diary entries. Each quoted entry is a timed imp line followed by
        /// DialogRepository.ShortSilence, so the array alternates speech and pause and also ends on
        /// a silence.
        /// </summary>
        private static void AddMillForestSecretRoom3Note2(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillForestSecretRoom3Note2, new DialogLine[]
            {
                imp(1.2f, "More diary entries.", From("lore_intro")),
                DialogRepository.ShortSilence,
                imp(2.2f, "'...Simulations of the Arcanum prove my Constant Theory is right.'", From("lore_1")),
                DialogRepository.ShortSilence,
                imp(3.2f, "'But all of the runs show complete and utter obliteration of eny entities outside the epicentre.'", From("lore_2")),
                DialogRepository.ShortSilence,
                imp(3.2f, "'...they couldn't possibly want to replicate it in the real world, right?..'", From("lore_3")),
                DialogRepository.ShortSilence,
                imp(2.2f, "Dice daymnnnnn.", From("lore_outro")),
                DialogRepository.ShortSilence,
            });
        }
        
        /// <summary>
        /// A single-line scenario: one 1.5-second imp remark with no silence after it.
        /// </summary>
        private static void AddMillForestTransfer2(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillForestTransfer2, new DialogLine[]
            {
                imp(1.5f, "You know... even the time feels very wobbly. And wibbly.", From("01_wobbly_time")),
            });
        }
        
        /// <summary>
        /// Also a single imp line, this one lasting 2.4 seconds and with no trailing silence.
        /// </summary>
        private static void AddMillForestTransfer3(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillForestTransfer3, new DialogLine[]
            {
                imp(2.4f, "Yup. This is definitely the same room as before. I guess studying is a way to time travel!", From("01_same_room")),
            });
        }

        /// <summary>
        /// Stages the raven greeting. The camera focuses on the entity cameraFocus and a silence
        /// follows. masterRaven is then turned with DialogRepository.FromPlayer as its argument,
        /// moved by the offset (14.85, 0, 0) with the further arguments 3 and 0, and finally
        /// deactivated permanently. The trailing index comments number the array positions, so keep
        /// them in step if entries are inserted or reordered.
        /// </summary>
        private static void AddMillLibraryGreetingRaven(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryGreetingRaven, new DialogLine[]
            {
                ScenarioExtensions.GetsCameraFocus("cameraFocus"), // 0
                DialogRepository.Silence, // 1
                ScenarioExtensions.Turns("masterRaven", DialogRepository.FromPlayer), // 2
                ScenarioExtensions.Moves("masterRaven", new Vector3(14.85f, 0, 0), 3, 0), // 3
                ScenarioExtensions.DeactivatesPermanently("masterRaven"), // 4
            });
        }
        
        /// <summary>
        /// masterRaven first enters animation state 1. An unskippable short silence, camera focus
        /// and a silence come next, and then ChangesOpacity is called on the raven with 0 and 2 and
        /// waitToEnd: true. The camera restore, the permanent deactivation and then ProgressSaves
        /// follow, so the save is the last entry, listed after the deactivation.
        /// </summary>
        private static void AddMillLibraryCoinRaven(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryCoinRaven, new DialogLine[]
            {
                ScenarioExtensions.EntersAnimationState("masterRaven", 1), // 0
                DialogRepository.UnskippableShortSilence, // 1
                ScenarioExtensions.GetsCameraFocus("cameraFocus"), // 2
                DialogRepository.Silence, // 3
                ScenarioExtensions.ChangesOpacity("masterRaven", 0, 2, waitToEnd: true), //  NOTE: fade OUT! // 4
                DialogRepository.RestoreCamera, // 5
                ScenarioExtensions.DeactivatesPermanently("masterRaven"), // 6
                DialogRepository.ProgressSaves // 7
            });
        }
        
        /// <summary>
        /// Three coin remarks, each followed by a short silence, with ProgressSaves as the final
        /// entry after all of them.
        /// </summary>
        private static void AddMillLibraryCoin(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryCoin, new DialogLine[]
            {
                imp(1.7f, "Woahh, looks familiar, right?", From("same_coin_1")),
                DialogRepository.ShortSilence,
                imp(2, "Same as the Coin, that Uncle gave you.", From("same_coin_2")),
                DialogRepository.ShortSilence,
                imp(2.2f, "Mmmm, but lacks inner magic. This one is incomplete!", From("same_coin_3")),
                DialogRepository.ShortSilence,
                DialogRepository.ProgressSaves,
            });
        }

        /// <summary>
        /// Builds a looping player choice. SaysOneOfWithLoop gets the speaker id player, the value
        /// 1 and a factory that returns the candidate lines.
        /// </summary>
        private static void AddMillLibraryPuzzle(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPuzzle, new DialogLine[]
            {
                ScenarioExtensions.SaysOneOfWithLoop("player", 1, () =>
                {
                    // The options are computed inside the lambda, so the LibraryPuzzleMirror item
                    // check and the LibraryPuzzlePartFitted flag are read each time the factory is
                    // invoked, not once at registration. DialogRepository.If receives two
                    // conditions: the player holds the mirror, and the part is not fitted yet.
                    // When it yields true, the two mirror-fitting lines are offered; otherwise
                    // only the dimensional-gate line is. Each ToPlayerLine's follow-up factory
                    // returns an empty DialogLine array, so no follow-up lines are supplied.
                    return DialogRepository.If(
                            DialogRepository.Condition(() =>
                                DialogRepository.PlayerHas(ItemPrototypeId.LibraryPuzzleMirror)),
                            DialogRepository.Condition(() =>
                                DialogRepository.Player.Knowledge.Dialogs.OldMill.LibraryPuzzlePartFitted == false))
                        ? new[]
                        {
                            ScenarioExtensions.ToPlayerLine("I might try to fit this mirror into the doors.", From("solving_1"), () => new DialogLine[0]),
                            ScenarioExtensions.ToPlayerLine("Yeah... maybe the doors can only be opened with the right mirror(s)", From("solving_2"), () => new DialogLine[0]),
                        }
                        : new[]
                        {
                            ScenarioExtensions.ToPlayerLine("These doors are proper dimensional gates. Could a mirror open them?", From("solving_3"), () => new DialogLine[0]),
                        };
                }),
            });
        }
        
        /// <summary>
        /// Reveals the solved door. A short imp cheer comes first, then camera focus on
        /// cameraFocus. Unskippable silences of 1.5, 2 and 1 seconds bracket the mirrorDoor
        /// appearance and the camera restore, and a closing remark ends the scenario. The
        /// unskippable variants are used only in the staged middle part; the spoken lines use
        /// ordinary ShortSilence.
        /// </summary>
        private static void AddMillLibraryPuzzleSolved(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPuzzleSolved, new DialogLine[]
            {
                imp(1.2f, "Got it!", From("done_1")),
                DialogRepository.ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                DialogRepository.UnskippableSilenceFor(1.5f),
                ScenarioExtensions.Appears("mirrorDoor"),
                DialogRepository.UnskippableSilenceFor(2),
                DialogRepository.RestoreCamera,
                DialogRepository.UnskippableSilenceFor(1),
                imp(1.3f, "Let's check it out!", From("reaction_1")),
                DialogRepository.ShortSilence,
            });
        }

        /// <summary>
        /// This is the pattern shared by pages 1 to 4: imp lines with short silences, then a final
        /// remark with no silence after it. Gives follows, with the stage entity id libraryPage1
        /// and the item LibraryPage1, and DialogRepository.ForceEnd is the last entry, right after
        /// Gives.
        /// </summary>
        private static void AddLibraryPage1(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage1, new DialogLine[]
            {
                imp(2f, "Oh the mightieth hero, who saveth us from sins.", From("page1_1")),
                DialogRepository.ShortSilence,
                imp(2f, "You recognized the evil hiding under the guise of virtue.", From("page1_2")),
                DialogRepository.ShortSilence,
                imp(2f, "You were the first to renounce power in the name of good.", From("page1_3")),
                DialogRepository.ShortSilence,
                imp(4, "And cast the magical sword into the fiery hell. To pave the way for the salvation of all of us.", From("page1_4")),
                DialogRepository.ShortSilence,
                imp(2, "What is this crap? This doesn't belong to the library.", From("crap")),
                DialogRepository.ShortSilence,
                imp(2, "Let's keep it in case we need a good laugh. Or puke.", From("check_bag")),
                ScenarioExtensions.Gives("libraryPage1", ItemPrototypeId.LibraryPage1),
                DialogRepository.ForceEnd
            });
        }
        
        /// <summary>
        /// Same shape as page 1, giving LibraryPage2 through the entity libraryPage2. Term keys
        /// such as check_bag and the page1_ ones also appear in other page scenarios.
        /// </summary>
        private static void AddLibraryPage2(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage2, new DialogLine[]
            {
                imp(2.1f, "Of the wide variety of the Elements...", From("page2_2")),
                DialogRepository.ShortSilence,
                imp(2.5f, "Like Ice, Fire, Radiance, Vigor or Blight...", From("page1_2")),
                DialogRepository.ShortSilence,
                imp(3, "The Flesh and Blood Element is considered the most dangerous.", From("page1_3")),
                DialogRepository.ShortSilence,
                imp(2.2f, "Its use is strictly prohibited by the Brotherhood...", From("page1_4")),
                DialogRepository.ShortSilence,
                imp(2, "...and is punished by the most severe methods.", From("page1_5")),
                DialogRepository.ShortSilence,
                imp(2.7f, "It wouldn't hurt you to learn this, but you rarely even look at the Codex.", From("check_bag")),
                ScenarioExtensions.Gives("libraryPage2", ItemPrototypeId.LibraryPage2),
                DialogRepository.ForceEnd
            });
        }

        /// <summary>
        /// Same shape, giving LibraryPage3 through libraryPage3. The escaped quotes in page3_5 put
        /// literal double quotes into the spoken text.
        /// </summary>
        private static void AddLibraryPage3(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage3, new DialogLine[]
            {
                imp(2.5f, "Hm. It says here that The First Hero's brother was caught using forbidden artifacts.", From("page3_1")),
                DialogRepository.ShortSilence,
                imp(2.5f, "And for that and for resisting, the First Hero executed him personally.", From("page3_2")),
                DialogRepository.ShortSilence,
                imp(3, "Because he makes no exceptions even for his family.", From("page3_3")),
                DialogRepository.ShortSilence,
                imp(2.2f, "Treats everyone equally strictly, blah, blah...", From("page3_4")),
                DialogRepository.ShortSilence,
                imp(2, "And he called it \"Brotherhood\". Oh, the irony!", From("page3_5")),
                DialogRepository.ShortSilence,
                imp(2, "This might come in handy.", From("check_bag")),
                ScenarioExtensions.Gives("libraryPage3", ItemPrototypeId.LibraryPage3),
                DialogRepository.ForceEnd
            });
        }

        /// <summary>
        /// Same shape, giving LibraryPage4 through libraryPage4, with Gives again placed just
        /// before ForceEnd.
        /// </summary>
        private static void AddLibraryPage4(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage4, new DialogLine[]
            {
                imp(2.5f, "This one looks like a top secret document.", From("page4_1")),
                DialogRepository.ShortSilence,
                imp(2.5f, "It's even marked \"burn after reading\".", From("page4_2")),
                DialogRepository.ShortSilence,
                imp(3, "Our friend Mandrik here reports that the prisoner is successfully delivered to Uwor.", From("page4_3")),
                DialogRepository.ShortSilence,
                imp(2.2f, "And looks like the said prisoner is the First Hero's brother.", From("page4_4")),
                DialogRepository.ShortSilence,
                imp(3, "Oh, yeah, remember? He put his own brother to participate in Mandrik's trials.", From("page4_5")),
                DialogRepository.ShortSilence,
                imp(3, "I guess we have to thank them for not burning it. I'll keep it", From("check_bag")),
                ScenarioExtensions.Gives("libraryPage4", ItemPrototypeId.LibraryPage4),
                DialogRepository.ForceEnd
            });
        }

        /// <summary>
        /// Unlike pages 1 to 4, this scenario contains no Gives entry. It ends with a remark and
        /// then ForceEnd.
        /// </summary>
        private static void AddLibraryPage5(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage5, new DialogLine[]
            {
                imp(3, "Uwor prison is located inside a giant creature bound to the sea bed.", From("page5_1")),
                DialogRepository.ShortSilence,
                imp(3, "This keeps convicts isolated and prevents any escape attempts altogether.", From("page5_2")),
                DialogRepository.ShortSilence,
                imp(2.5f, "Uwor's Warden is Mandrik, a brilliant inventor...", From("page5_3")),
                DialogRepository.ShortSilence,
                imp(2f, "*chokes with laughter*", From("page5_4")),
                DialogRepository.ShortSilence,
                imp(2.5f, "Phew, that was a good one! The rest is boring.", From("page5_5")),
                DialogRepository.ShortSilence,
                imp(3f, "Nothing we don't know yet. And we know the place inside out, get it?", From("page5_6")),
                DialogRepository.ForceEnd
            });
        }
        
        /// <summary>
        /// Eight quoted lines are read from page 6, with the opening and closing double quotes
        /// escaped into the first and eighth lines. A closing remark and ForceEnd follow, and like
        /// page 5 there is no Gives entry.
        /// </summary>
        private static void AddLibraryPage6(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MillLibraryPage6, new DialogLine[]
            {
                imp(3, "\"Some believe that it is impossible to comprehend the origin of our world.", From("page6_1")),
                DialogRepository.ShortSilence,
                imp(3, "But those who have dared to question the mysteries of the universe...", From("page6_2")),
                DialogRepository.ShortSilence,
                imp(3.5f, "...know that the creation of our world is inextricably linked to a magical figure...", From("page6_3")),
                DialogRepository.ShortSilence,
                imp(2, "...which has thousands of names...", From("page6_4")),
                DialogRepository.ShortSilence,
                imp(2.5f, "...but most seekers of wisdom simply call it the Dice.", From("page6_5")),
                DialogRepository.ShortSilence,
                imp(3, "Many researchers claim that it has something to do with the so called wounds of reality...", From("page6_6")),
                DialogRepository.ShortSilence,
                imp(3, "...and the fact that the number of these wounds started to increase lately.", From("page6_7")),
                DialogRepository.ShortSilence,
                imp(2.5f, "Does that mean that our reality is in danger?\"", From("page6_8")),
                DialogRepository.ShortSilence,
                imp(2, "Now, that was an interesting read.", From("page6_9")),
                DialogRepository.ForceEnd
            });
        }

        /// <summary>
        /// Reorders the arguments for ScenarioExtensions.Says and fixes the speaker to
        /// DialogRepository.imp. For example, imp(1.2f, "Got it!", From("done_1")) becomes
        /// Says(DialogRepository.imp, "Got it!", "done_1", 1.2f), so the duration moves from first
        /// to last.
        /// </summary>
        private static DialogLine imp(float seconds, string line, string term) =>
            ScenarioExtensions.Says(DialogRepository.imp, line, term, seconds);

        /// <summary>
        /// Returns its argument unchanged, so From("lore_1") is just "lore_1"; it only labels the
        /// term argument at call sites.
        /// </summary>
        private static string From(string term) => term;
    }
}
