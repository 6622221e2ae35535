/*
 * Builds branching dialogue trees, as plain data, for two characters in the old mill scene. Each
 * method returns an array of DialogLine entries. The entries are composed from string helpers such
 * as Says, SaysOneOf, ToPlayerLine, Gives and LosesItem, and from DialogRepository entries for
 * pauses, knowledge flags, quest steps and ending. LiarOutro dispatches to IfPlayerHasNoPart or
 * IfPlayerHasPart through If conditions, and both of those branch again on If.QuestAgreed or
 * If.QuestNotAgreed. The state these trees touch is the knowledge flags, the LiarTask quest step
 * and the player's items.
 */
using System.Collections.Generic;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using Gameplay.Dialogs.StageDialogs;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Opens with one player choice. Accepting leads through the seeker's complaint to a second
        /// choice. Only the accept_4 branch hands over StormForest2PuzzlePart and records
        /// StormForest2PuzzlePartReceived; both reject branches end with the seeker's plea and
        /// pauses. After that choice comes a block guarded by If.PlayerHasPart, which offers an
        /// info question or a dismissal. Those two options carry no item, flag or quest-step
        /// entries, so picking them changes no game state.
        /// </summary>
        private IEnumerable<DialogLine> intro()
        {
            // Each branch's lines sit inside a lambda, so an inner array such as the one behind
            // accept_4 is created only when its factory is called. Knowledge also takes a lambda,
            // so StormForest2PuzzlePartReceived is assigned when that entry executes, not while
            // this array is being built.
            return new DialogLine[]
            {
                "player".SaysOneOf(
                    "Okay, what can't you fix?".ToPlayerLine("accept_3",
                        () => new DialogLine[]
                        {
                            DialogRepository.ShortSilence,
                            "untransformedSeeking".Says("Details! Missing! I need more details!", "a_3_quest_1", 2.2f),
                            DialogRepository.ShortSilence,
                            "untransformedSeeking".Says("One spare part, but two machines!", "a_3_quest_2", 1.9f),
                            DialogRepository.ShortSilence,
                            DialogRepository.ImpDisagrees(false),
                            "untransformedSeeking".Says("Can't choose, can't fix!", "a_3_quest_3", 1.4f),
                            DialogRepository.ShortSilence,
                            "imp".Says("So you can't decide which one to fix?", "a_3_summary", 1.9f),
                            "player".SaysOneOf(
                                "How about you give us the part and we choose for you?".ToPlayerLine("accept_4",
                                    () => new DialogLine[]
                                    {
                                        DialogRepository.ShortSilence,
                                        "untransformedSeeking".Says("Can't bear it anymore!", "a_4_quest_1", 1.9f),
                                        DialogRepository.ShortSilence,
                                        "untransformedSeeking".Says("Take it, twist it, do it!", "a_4_quest_2", 1.9f),
                                        DialogRepository.ImpOu(false),
                                        DialogRepository.ShortSilence,
                                        "imp".Says("Woah, easy there, cowboy, we're not even past the first base!",
                                            "a_4_summary_1", 2.5f),
                                        "untransformedSeeking".Gives(ItemPrototypeId.StormForest2PuzzlePart),
                                        DialogRepository.Knowledge(x =>
                                            x.Dialogs.OldMill.StormForest2PuzzlePartReceived = true),
                                        DialogRepository.ShortSilence,
                                        "imp".Says("Hey, bud, remember we past a broken one not that long ago?",
                                            "a_4_summary_2", 1.4f),
                                        DialogRepository.ShortSilence,
                                        "imp".Says("I think it must've been one of the two machines this poor sod was talking about.",
                                            "a_4_summary_3", 2.5f)
                                    }),
                                "You're on your own here.".ToPlayerLine("reject_4",
                                    () => new DialogLine[]
                                    {
                                        "untransformedSeeking".Says("No, need to fix it! Fix-fix-fix!", "r_4_denied_2", 2f),
                                        DialogRepository.ShortSilence,
                                        DialogRepository.ShortSilence
                                    }))
                        }),
                    "Still don't care.".ToPlayerLine("reject_3",
                        () => new DialogLine[]
                        {
                            "untransformedSeeking".Says("Need to fix it! Fix-fix-fix!", "r_3_denied_1", 2f),
                            DialogRepository.ShortSilence
                        })),

                If.PlayerHasPart.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(
                        "So which one is more important?".ToPlayerLine("info_1",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence,
                                "untransformedSeeking".Says("Mockery! Don't know, I don't know!", "i_1_quest_1", 1.9f),
                                DialogRepository.ShortSilence,
                                "imp".Says("Bud, i think if he knew, he'd already fixed it.", "i_1_quest_1", 1.2f),
                                DialogRepository.ShortSilence,
                                "imp".Says("But we did pass another one before this pile of junk here.", "i_1_quest_2", 2.5f)
                            }),
                        "Nevermind".ToPlayerLine("reject",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence
                            }))
                })
            };
        }

        /// <summary>
        /// Two liar lines with pauses come first on every path. After them, two conditional entries
        /// pass the method groups IfPlayerHasNoPart and IfPlayerHasPart to Then, so each matching
        /// subtree is produced by calling that method.
        /// </summary>
        private IEnumerable<DialogLine> LiarOutro()
        {
            // The no-part branch is listed before the has-part branch. Since each is handed over
            // as a method group, neither subtree's array exists until Then invokes it.
            return new DialogLine[]
            {
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("What?!", "outro_expo_1", 0.9f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Either help or fuck off.", "outro_expo_2", 1.6f),
                DialogRepository.ShortSilence,
                If.PlayerHasNoPart.Then(IfPlayerHasNoPart),
                If.PlayerHasPart.Then(IfPlayerHasPart)
            };
        }

        private IEnumerable<DialogLine> IfPlayerHasNoPart()
        {
            // In each accepting branch, SetQuestStep is placed before ForceEnd. The refusing
            // option under QuestNotAgreed also ends with ForceEnd. The change-of-mind option under
            // QuestAgreed ends with only a pause.
            return new DialogLine[]
            {
                If.QuestAgreed.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(
                        "I'm on it.".ToPlayerLine("outro_y_1",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence,
                                "untransformedLiar".Says("Ugh.", "outro_y_1_answer", 1.1f),
                                DialogRepository.SetQuestStep(
                                    Gameplay.Quests.QuestId.LiarTask,
                                    Gameplay.Quests.QuestStepId.BringDetailToTheLiar),
                                DialogRepository.ForceEnd
                            }),
                        "I changed my mind. You're on your own here.".ToPlayerLine("outro_reject_1",
                            () => new DialogLine[]
                            {
                                "untransformedLiar".Says("Then just leave me be, asshole.", "outro_r_1_answer", 1.9f),
                                DialogRepository.ShortSilence
                            }))
                }),

                If.QuestNotAgreed.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(
                        "So what about that part?".ToPlayerLine("outro_accept_2",
                            () => new DialogLine[]
                            {
                                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                                "untransformedLiar".Says(
                                    "Find me the missing part of this array - and I'll show you something interesting.",
                                    "outro_s_1_expo_2", 3.1f),
                                DialogRepository.ShortSilence,
                                "untransformedLiar".Says("Now fuck off.", "intro_s_1_expo_3", 1.1f),
                                DialogRepository.ShortSilence,
                                DialogRepository.SetQuestStep(
                                    Gameplay.Quests.QuestId.LiarTask,
                                    Gameplay.Quests.QuestStepId.BringDetailToTheLiar),
                                DialogRepository.ForceEnd
                            }),
                        "Eh, still don't care.".ToPlayerLine("outro_reject_2",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence,
                                DialogRepository.ForceEnd
                            }))
                })
            };
        }


        /// <summary>
        /// With the part in hand, both give options run the same hand-over sequence. They set
        /// UntransformedLiarQuestAgreed and UntransformedLiarPartGiven and send an achievement
        /// update of 1 for BringPartToBetrayer. They then remove StormForest3PuzzlePart from the
        /// player, focus the camera on the door and open it, and move LiarTask to
        /// ExploreSecretRoom. Finally they restore the camera, progress saves and force the end.
        /// The give option under QuestAgreed adds pauses around the item removal; the one under
        /// QuestNotAgreed skips them and plays a different line.
        /// </summary>
        private IEnumerable<DialogLine> IfPlayerHasPart()
        {
            // Under QuestNotAgreed there are three choices instead of two: accept the task exactly
            // as in IfPlayerHasNoPart, refuse, or hand the part over at once. The immediate
            // hand-over also sets UntransformedLiarQuestAgreed, so both flags end up true, just as
            // on the agreed path. In both give sequences, RestoreCamera comes after the door's
            // GetsCameraFocus and Opens, and ProgressSaves comes after SetQuestStep.
            return new DialogLine[]
            {
                If.QuestAgreed.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(
                        "Found the thing you were looking for.".ToPlayerLine("outro_give_1",
                            () => new DialogLine[]
                            {
                                DialogRepository.Knowledge(x =>
                                    x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarPartGiven = true),
                                DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.BringPartToBetrayer, 1)),
                                DialogRepository.ShortSilence,
                                "player".LosesItem(ItemPrototypeId.StormForest3PuzzlePart),
                                DialogRepository.ShortSilence,
                                "untransformedLiar".Says("Finally!", "outro_g_1_response", 1f),
                                DialogRepository.ShortSilence,
                                "door".GetsCameraFocus(),
                                "door".Opens(),
                                DialogRepository.SetQuestStep(
                                    Gameplay.Quests.QuestId.LiarTask,
                                    Gameplay.Quests.QuestStepId.ExploreSecretRoom),
                                DialogRepository.ShortSilence,
                                DialogRepository.RestoreCamera,
                                DialogRepository.ProgressSaves,
                                DialogRepository.ForceEnd
                            }),
                        "That's your problem, pal".ToPlayerLine("reject",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence
                            }))
                }),

                If.QuestNotAgreed.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(
                        "So what about that part?".ToPlayerLine("outro_accept_3",
                            () => new DialogLine[]
                            {
                                DialogRepository.Knowledge(x =>
                                    x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                                "untransformedLiar".Says(
                                    "Find me the missing part of this array - and I'll show you something interesting.",
                                    "outro_a_3_expo_1", 3.1f),
                                DialogRepository.ShortSilence,
                                "untransformedLiar".Says("Now fuck off.", "intro_a_3_expo_2", 1.1f),
                                DialogRepository.ShortSilence,
                                DialogRepository.SetQuestStep(
                                    Gameplay.Quests.QuestId.LiarTask,
                                    Gameplay.Quests.QuestStepId.BringDetailToTheLiar),
                                DialogRepository.ForceEnd
                            }),
                        "Eh, still don't care.".ToPlayerLine("outro_reject_3",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence,
                                DialogRepository.ForceEnd
                            }),
                        "Were you looking for this?".ToPlayerLine("outro_give_3",
                            () => new DialogLine[]
                            {
                                DialogRepository.Knowledge(x =>
                                    x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarPartGiven = true),
                                DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.BringPartToBetrayer, 1)),
                                "player".LosesItem(ItemPrototypeId.StormForest3PuzzlePart),
                                DialogRepository.ShortSilence,
                                "untransformedLiar".Says("Took your time! Finally!", "outro_g_3_answer_1", 2f),
                                "door".GetsCameraFocus(),
                                "door".Opens(),
                                DialogRepository.SetQuestStep(
                                    Gameplay.Quests.QuestId.LiarTask,
                                    Gameplay.Quests.QuestStepId.ExploreSecretRoom),
                                DialogRepository.ShortSilence,
                                DialogRepository.RestoreCamera,
                                DialogRepository.ProgressSaves,
                                DialogRepository.ForceEnd
                            }))
                })
            };
        }
    }
}
