/*
 * Builds the scripted line sequences for the old mill scenes: a worried character's intro and
 * repeat talks, the two librarians' sword and Flesh and Blood exchanges, the ritual explanation
 * with its re-readable note, and small helper sequences for retrying and ending. Each method
 * builds a new array of DialogLine values that mixes spoken lines, silences, flag writes through
 * Knowledge, item transfers and control steps such as ForceEnd, MoveTo and HardRestart. Nested
 * player choices are supplied as lambdas, so their lines are only constructed when those factories
 * are invoked. Several sequences write flags under Dialogs.OldMill, which other scenario code can
 * read to pick first-time or repeat variants.
 */
using Assets.CodeBase.StaticData.Dialogs;
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Produces the first conversation with untransformedSeeking. Three complaints come first,
        /// then the UntransformedSeekingPartIntroSeen flag write is placed before the Then step, so
        /// it sits outside the conditional branch. The caller's playerHasNoPart predicate is handed
        /// to Then without being called here, so it is not evaluated when this array is built.
        /// </summary>
        private static IEnumerable<DialogLine> UntransformedSeekingIntroLines(Func<bool> playerHasNoPart)
        {
            // The branch is a two-level choice: "accept_1" leads to a second choice between
            // "accept_2" and "reject_2", while "reject_1" ends at once. Only the accept_2 path
            // holds the Gives step for StormForest2PuzzlePart, followed immediately by the
            // StormForest2PuzzlePartReceived flag. Both reject paths end with two ShortSilence
            // entries and give no item. ForceEnd sits at the top level after Then, not inside each
            // branch.
            return new DialogLine[]
            {
                ShortSilence,
                ScenarioExtensions.Says("untransformedSeeking", "No time, no time!", "intro_1_complain_1", 1.5f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("untransformedSeeking", "Can't fix it, must fix it!", "intro_1_complain_2", 1.9f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("untransformedSeeking", "Headmaster! Never enough, it's never enough!", "intro_1_complain_3",
                    2.2f, true, Speech.SoundType.Default),
                ShortSilence,

                Knowledge(x => x.Dialogs.OldMill.UntransformedSeekingPartIntroSeen = true),
                ScenarioExtensions.Then(playerHasNoPart, () => new DialogLine[]
                {
                    ScenarioExtensions.SaysOneOf(
                        "player",
                        new PlayerLine[]
                        {
                            ScenarioExtensions.ToPlayerLine("What's up with you?", "accept_1", () => new DialogLine[]
                            {
                                ShortSilence,
                                ScenarioExtensions.Says("untransformedSeeking", "Details! Missing! I need more details!", "a_1_quest_1",
                                    2.2f, true, Speech.SoundType.Default),
                                ShortSilence,
                                ScenarioExtensions.Says("untransformedSeeking", "One spare part, two machines!", "a_1_quest_2", 1.9f,
                                    true, Speech.SoundType.Default),
                                ShortSilence,
                                ImpDisagrees(false),
                                ScenarioExtensions.Says("untransformedSeeking", "Can't choose, can't fix!", "a_1_quest_3", 1.4f, true,
                                    Speech.SoundType.Default),
                                ShortSilence,
                                ScenarioExtensions.Says("imp", "So you can't decide which one to fix?", "a_1_summary", 1.9f, true,
                                    Speech.SoundType.Default),

                                ScenarioExtensions.SaysOneOf(
                                    "player",
                                    new PlayerLine[]
                                    {
                                        ScenarioExtensions.ToPlayerLine("How about you give us the part and we choose for you?",
                                            "accept_2", () => new DialogLine[]
                                            {
                                                ShortSilence,
                                                ScenarioExtensions.Says("untransformedSeeking", "Can't bear it anymore!", "a_2_quest_1",
                                                    1.9f, true, Speech.SoundType.Default),
                                                ShortSilence,
                                                ScenarioExtensions.Says("untransformedSeeking", "Take it, twist it, do it!",
                                                    "a_2_quest_2", 1.9f, true, Speech.SoundType.Default),
                                                ImpOu(false),
                                                ShortSilence,
                                                ScenarioExtensions.Says("imp",
                                                    "Woah, easy there, cowboy, we're not even past the first base!",
                                                    "a_2_summary_1", 2.9f, true, Speech.SoundType.Default),
                                                ScenarioExtensions.Gives("untransformedSeeking",
                                                    new[] { ItemPrototypeId.StormForest2PuzzlePart }),
                                                Knowledge(x => x.Dialogs.OldMill.StormForest2PuzzlePartReceived = true),
                                                ShortSilence,
                                                ScenarioExtensions.Says("imp",
                                                    "Hey, bud, remember we past a broken one not that long ago?",
                                                    "a_2_summary_2", 1.4f, true, Speech.SoundType.Default),
                                                ShortSilence,
                                                ScenarioExtensions.Says("imp",
                                                    "I think it must've been one of the two machines this poor sod was talking about.",
                                                    "a_2_summary_3", 2.5f, true, Speech.SoundType.Default)
                                            }),

                                        ScenarioExtensions.ToPlayerLine("You're on your own here.", "reject_2", () => new DialogLine[]
                                        {
                                            ScenarioExtensions.Says("untransformedSeeking", "No, need to fix it! Fix-fix-fix!",
                                                "r_2_denied_2", 2f, true, Speech.SoundType.Default),
                                            ShortSilence,
                                            ShortSilence
                                        })
                                    })
                            }),

                            ScenarioExtensions.ToPlayerLine("Not my problem.", "reject_1", () => new DialogLine[]
                            {
                                ScenarioExtensions.Says("untransformedSeeking", "Need to fix it! Fix-fix-fix!", "r_1_denied_1", 2f, true,
                                    Speech.SoundType.Default),
                                ShortSilence,
                                ShortSilence
                            })
                        })
                }),
                ForceEnd
            };
        }

        /// <summary>
        /// Shorter return visit: one complaint and then the same Then step as the intro, except
        /// that the branch lines come from the caller's whenPlayerHasNoPart factory instead of
        /// being written inline. Unlike the intro, this sequence writes no flag and appends no
        /// ForceEnd, so any ending has to come from the supplied lines or from the code that plays
        /// this sequence.
        /// </summary>
        private static IEnumerable<DialogLine> UntransformedSeekingRepeatLines(Func<bool> playerHasNoPart,
            Func<IEnumerable<DialogLine>> whenPlayerHasNoPart)
        {
            // Both delegates are forwarded unchanged, so whenPlayerHasNoPart yields a new set of
            // lines each time it is invoked rather than once here.
            return new DialogLine[]
            {
                ShortSilence,
                ScenarioExtensions.Says("untransformedSeeking", "What are you gawking at?!", "intro_2_complain", 1.7f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Then(playerHasNoPart, whenPlayerHasNoPart)
            };
        }

        /// <summary>
        /// The librarians' first reaction to the sword page. After the four spoken lines,
        /// FirstTimeAfterPassPage1 is written and then ProgressSaves follows, so the flag comes
        /// before the save step in the sequence. SwordRepeatLines contains neither step.
        /// </summary>
        private static IEnumerable<DialogLine> SwordFirstTimeLines()
        {
            return new DialogLine[]
            {
                ScenarioExtensions.Says("librarian2", "Oh! Indeed, it was a sword. A precious sword with extraordinary properties.",
                    "6_extraordinary_properties", 1.5f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "How could I forget???", "7_forget", 2.9f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Yes, I think it was a powerful Radiance Sword.", "9_powerful_sword", 2f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2",
                    "No, it was full of Flesh and Blood powers, that’s why he decided to annihilate it.",
                    "8_decided_annihilate", 2.9f, true, Speech.SoundType.Default),
                ShortSilence,
                Knowledge(x => x.Dialogs.OldMill.FirstTimeAfterPassPage1 = true),
                ProgressSaves
            };
        }

        /// <summary>
        /// Replay of the sword disagreement for later visits: two lines with silences, and no flag
        /// write or save step.
        /// </summary>
        private static IEnumerable<DialogLine> SwordRepeatLines()
        {
            return new DialogLine[]
            {
                ScenarioExtensions.Says("librarian1", "It was a Radiance Sword!", "10_radiance_sword", 2.9f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "No, it was of Flesh and Blood properties.", "9_flesh_blood", 2f, true,
                    Speech.SoundType.Default),
                ShortSilence
            };
        }

        /// <summary>
        /// Same shape as SwordFirstTimeLines, applied to the second page: four spoken lines, then
        /// the FirstTimeAfterPassPage2 flag and ProgressSaves.
        /// </summary>
        private static IEnumerable<DialogLine> FleshAndBloodFirstTimeLines()
        {
            return new DialogLine[]
            {
                ScenarioExtensions.Says("librarian1", "Flesh and Blood! How could I forget! The forbidden element!",
                    "11_forbidden_element", 1.5f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "The First Hero didn’t even spare his own brother for using it!",
                    "12_spare_brother", 2.9f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "Didn’t he?", "10_ask", 2f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Yes, he executed him!", "13_executed", 2.9f, true, Speech.SoundType.Default),
                ShortSilence,
                Knowledge(x => x.Dialogs.OldMill.FirstTimeAfterPassPage2 = true),
                ProgressSaves
            };
        }

        /// <summary>
        /// Repeat form of the second page, in which the librarians restate the executed-or-spared
        /// argument. Like the sword repeat, it has no flag or save step.
        /// </summary>
        private static IEnumerable<DialogLine> FleshAndBloodRepeatLines()
        {
            return new DialogLine[]
            {
                ScenarioExtensions.Says("librarian2", "No, he spared his brother!", "11_spared", 2.9f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "I told you, he executed him!", "14_repeat_executed", 2f, true,
                    Speech.SoundType.Default),
                ShortSilence
            };
        }

        private static DialogLine[] RitualExplanationLines()
        {
            // The item step and the DontTellRitual flag come before the imp's remark about
            // checking the bag, so that remark follows the handover.
            return new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Yeah, a living... person to another shape.", "30_details", 1.8f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "We know the order, but not which potions are which.", "31_potions", 2.2f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Transfiguration? We know, yes, we know!", "30_what_ritual", 1.5f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "One living thing to another, of course!", "30_living_thing", 1.7f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Ruby Resonance for who will lead the ritual.", "31_red_potion", 2.2f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "Violet Veil focuses the desired form!", "31_purple_potion", 2.4f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Amber Ambrosia numbs the pain.", "32_yellow_potion", 2.2f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian2", "Anyone should know this!", "32_shame", 1.4f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("librarian1", "Now leave us and behave in our library!", "32_behave", 1.6f, true,
                    Speech.SoundType.Default),
                ScenarioExtensions.ReceivesAndEquips("player", new[] { ItemPrototypeId.LibraryPageTransformHint }),
                Knowledge(x => x.Dialogs.OldMill.DontTellRitual = true),
                ImpSquints(false),
                ScenarioExtensions.Says("imp", "Hey, we've got it on paper, so check in your bag, if you want to re-read it.",
                    "32_received_item", 2.7f, true, Speech.SoundType.Default),
                ScenarioExtensions.SaysOneOfWithLoop("player", 1, () => new PlayerLine[]
                {
                    ScenarioExtensions.ToPlayerLine("Repeat.", "repeat", () => new DialogLine[]
                    {
                        Insert(RitualNoteLines),
                        MoveTo(1)
                    }),
                    ScenarioExtensions.ToPlayerLine("I got it, bye", "understood", () => new DialogLine[]
                    {
                        ShortSilence,
                        ForceEnd
                    })
                })
            };
        }

        /// <summary>
        /// The imp's reading of the received note repeats the three potion descriptions in the same
        /// order as RitualExplanationLines, but in quotes and with its own keys. It returns
        /// DialogLine[] and is passed to Insert as a method group, so its signature has to stay
        /// compatible with what Insert accepts.
        /// </summary>
        private static DialogLine[] RitualNoteLines()
        {
            // The potion wording is written separately here and in RitualExplanationLines. Editing
            // one description means changing both places if the note should match what the
            // librarians said.
            return new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "It reads:", "33_reads", 2f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"Ruby Resonance for who will lead the ritual.\"", "34_red_potion", 2.2f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"Violet Veil focuses the desired form.\"", "35_purple_potion", 2.4f, true,
                    Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"Amber Ambrosia numbs the pain.\"", "36_yellow_potion", 2.2f, true,
                    Speech.SoundType.Default),
                ShortSilence
            };
        }

        /// <summary>
        /// Replays the ritual hint with Insert(RitualHintLines) followed by MoveTo(1). This is the
        /// same pair of steps the "Repeat." choice in RitualExplanationLines uses, but with the
        /// hint text instead of the note.
        /// </summary>
        private static IEnumerable<DialogLine> RepeatRitualHintLines()
        {
            return new DialogLine[]
            {
                Insert(RitualHintLines),
                MoveTo(1)
            };
        }

        /// <summary>
        /// Returns a single player choice, keyed "reset", rather than a line sequence, so it can be
        /// placed in a PlayerLine collection built elsewhere. Choosing it leads to HardRestart()
        /// and then ForceEnd.
        /// </summary>
        private static PlayerLine TryAgainLine()
        {
            // HardRestart() is called inside the lambda, so it runs only when this choice's
            // factory is invoked, not when TryAgainLine itself executes.
            return ScenarioExtensions.ToPlayerLine("Let's try again", "reset", () => new DialogLine[]
            {
                HardRestart(),
                ForceEnd
            });
        }

        /// <summary>
        /// Minimal closing sequence: one short silence, then ForceEnd.
        /// </summary>
        private static IEnumerable<DialogLine> EndLines()
        {
            return new DialogLine[]
            {
                ShortSilence,
                ForceEnd
            };
        }

        /// <summary>
        /// Holds the hint text the imp reads out: five quoted sentences after an "Ahem" line and an
        /// ImpSquints step. Like RitualNoteLines, it returns DialogLine[] because it is passed to
        /// Insert as a method group, here from RepeatRitualHintLines.
        /// </summary>
        private static DialogLine[] RitualHintLines()
        {
            // The final hint line has no trailing ShortSilence, unlike RitualNoteLines. As a
            // result, the MoveTo(1) in RepeatRitualHintLines comes right after it.
            return new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Ahem... so:", "r_ahem", 1.1f, true, Speech.SoundType.Default),
                ShortSilence,
                ImpSquints(false),
                ScenarioExtensions.Says("imp", "\"The light blinds the seeker, the darkness shall unveil hidden.\"", "r_hint_1", 2.2f,
                    true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"The leader of ritual has to anchor himself be an art of Alchemy.\"", "r_hint_2", 2.2f,
                    true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"Flesh is to be prepared as well.\"", "hint_3", 1.9f, true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"And stabilized then by Blood, but leader sheds blood first.\"", "r_hint_4", 2.5f,
                    true, Speech.SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "\"The last step is to bind by Alchemy to a desired form.\"", "r_hint_5", 2.5f, true,
                    Speech.SoundType.Default)
            };
        }
    }
}
