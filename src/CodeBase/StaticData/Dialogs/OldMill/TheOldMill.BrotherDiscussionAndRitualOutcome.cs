/*
 * Holds part of the old mill dialog script: each method returns DialogLine or PlayerLine values
 * built from extension calls on speaker ids, with ShortSilence between most spoken lines.
 * BrotherDiscussion runs the librarians' exchange and ends on a player choice, and it reuses
 * MoveOnAnswer and RitualQuestion in both of its branches. RitualOutcome is a separate sequence
 * that branches on the ritual result and then forces the dialog to end. InstructionAnswers
 * supplies the options for the ritual instructions. Conditions arrive as Func<bool> and are handed
 * to Then, Else and And rather than evaluated here.
 */
using Assets.CodeBase.StaticData.Dialogs;
using System;
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using SoundType = Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Returns four librarian lines, then one player choice whose options depend on
        /// playerHasLibraryPage4. With the page, the player gets three options: move on, hand over
        /// the page, or ask about the ritual. Without it, only the first and last are offered.
        /// Handing over the page sets the PassLibraryPage4 knowledge flag and removes LibraryPage4
        /// before ProgressSaves, so the save step comes after both changes. The same branch later
        /// completes LibrariansTask, raises the Librarian achievement by 1 and has librarian1 drop
        /// UndergroundLakeKey.
        /// </summary>
        private IEnumerable<DialogLine> BrotherDiscussion(Func<bool> playerHasLibraryPage4, Func<bool> ravenAndUntransformedIntroSeen, Func<bool> dontTellRitual)
            => new[]
            {
                "librarian2".Says("Yes! That’s what they said he did.", "12_what_said", 1.5f, true, SoundType.Default),
                ShortSilence,
                "librarian2".Says("But did the First Hero really kill his own brother?", "13_kill_brother", 2.9f, true, SoundType.Default),
                ShortSilence,
                "librarian1".Says("Well, that’s how the story goes.", "15_story_goes", 2f, true, SoundType.Default),
                ShortSilence,
                "librarian2".Says("But we’ve seen him mentioned somewhere else, didn’t we?", "14_mentioned_somewhere", 2.9f, true, SoundType.Default),
                ShortSilence,
                playerHasLibraryPage4
                    .Then(() => new[]
                    {
                        "player".SaysOneOf(new[]
                        {
                            MoveOnAnswer(),
                            ScenarioExtensions.ToPlayerLine("The First Hero’s brother is mentioned here.", "accept_4", () => new[]
                            {
                                Knowledge(x => x.Dialogs.OldMill.PassLibraryPage4 = true),
                                "player".LosesItem(new[] { ItemPrototypeId.LibraryPage4 }),
                                ProgressSaves,
                                "librarian2".Says("Oh, yes! He didn’t execute his own brother!", "15_own_brother", 1.5f, true, SoundType.Default),
                                ShortSilence,
                                "librarian2".Says("He sent him to the Uwor Prison.", "16_Uwor_Prison", 2.9f, true, SoundType.Default),
                                ShortSilence,
                                "librarian1".Says("Yes, we know that dirty little secret of the First Hero.", "16_dirty_secret", 2f, true, SoundType.Default),
                                ShortSilence,
                                "librarian2".Says("Because we’re the keepers of the Knowledge.", "17_keepers_Knowledge", 2.9f, true, SoundType.Default),
                                ShortSilence,
                                "librarian2".Says("Here’s for your trouble.", "18_trouble", 2.9f, true, SoundType.Default),
                                SetQuestComplete(QuestId.LibrariansTask),
                                ShortSilence,
                                Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.Librarian, 1)),
                                "librarian1".Drops(new[] { ItemPrototypeId.UndergroundLakeKey }),
                                ShortSilence
                            }),
                            RitualQuestion(ravenAndUntransformedIntroSeen, dontTellRitual)
                        })
                    })
                    .Else(() => new[]
                    {
                        "player".SaysOneOf(new[]
                        {
                            MoveOnAnswer(),
                            RitualQuestion(ravenAndUntransformedIntroSeen, dontTellRitual)
                        })
                    })
            };

        /// <summary>
        /// Static builder for the exit option, called once in each branch of BrotherDiscussion so
        /// that each choice array gets its own PlayerLine. Picking it plays a silence, restores the
        /// camera and ends with ForceEnd, the same closing step RitualOutcome uses.
        /// </summary>
        private static PlayerLine MoveOnAnswer()
            => ScenarioExtensions.ToPlayerLine("Screw you, guys, I’m moving on.", "skip_4", () => new[]
            {
                ShortSilence,
                RestoreCamera,
                ForceEnd
            });

        /// <summary>
        /// Builds the ritual option gated by the two conditions joined through
        /// ScenarioExtensions.And, with Then wrapping the option in the same way the page-4 branch
        /// is wrapped. The option's follow-up consists only of Insert(RitualExplanationLines), so
        /// its content comes from that sequence rather than from lines written here.
        /// </summary>
        private PlayerLine RitualQuestion(Func<bool> ravenAndUntransformedIntroSeen, Func<bool> dontTellRitual)
            => ScenarioExtensions.And(ravenAndUntransformedIntroSeen, dontTellRitual)
                .Then(() => ScenarioExtensions.ToPlayerLine("Hey you two. Do you know anything about transfiguration ritual?", "1_ritual", () => new[]
                {
                    Insert(RitualExplanationLines)
                }));

        /// <summary>
        /// Both branches swap actors instead of changing them in place. Success permanently
        /// deactivates untransformed and activates ravenBro, while failure permanently deactivates
        /// raven and untransformed and activates untransformedNew and untransformedOld. Each branch
        /// completes RavensTask and calls ProgressSaves, and ForceEnd follows whichever branch
        /// runs. Only success drops ShinyKey3 and raises the FixedUntransformedWithRaven
        /// achievement by 1. Failure activates battleTrigger, makes both new actors hostile, saves,
        /// and then permanently deactivates the trigger. The fourth Says argument is false only on
        /// the first of two lines spoken back to back with no ShortSilence between them.
        /// </summary>
        private IEnumerable<DialogLine> RitualOutcome(Func<bool> ritualResult)
            => new[]
            {
                ritualResult
                    .Then(() => new[]
                    {
                        "raven".Turns(FromPlayer),
                        "untransformed".DeactivatesPermanently(),
                        "ravenBro".Activates(),
                        ShortSilence,
                        "raven".Says("You... Yes! It worked!!!", "success_1", 1.7f, true, SoundType.Default),
                        ShortSilence,
                        "ravenBro".Says("<shakeall a=0.15>I'm free!!!</shakeall>", "success_1", 1.2f, true, SoundType.Default),
                        ShortSilence,
                        "raven".Says("Thank you!", "success_2", 1.5f, false, SoundType.Default),
                        "ravenBro".Says("Thank you so much!", "success_2", 1.5f, true, SoundType.Default),
                        ShortSilence,
                        "ravenBro".Drops(new[] { ItemPrototypeId.ShinyKey3 }),
                        "raven".Says("Now we can get the hell out of here!", "success_3", 1.9f, true, SoundType.Default),
                        ShortSilence,
                        "ravenBro".Says("And leave all these cool books behind? We can still learn magic!..", "success_3", 2.5f, true, SoundType.Default),
                        ShortSilence,
                        "ravenBro".Says("...and become the best Duo of Mages!", "success_4", 1.5f, false, SoundType.Default),
                        "raven".Says("...and become the best Duo of Mages!", "success_4", 1.5f, true, SoundType.Default),
                        ShortSilence,
                        "imp".Says("...Nerds.", "success_1", 1.1f, true, SoundType.Default),
                        Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.FixedUntransformedWithRaven, 1)),
                        SetQuestComplete(QuestId.RavensTask),
                        ProgressSaves
                    })
                    .Else(() => new[]
                    {
                        "raven".DeactivatesPermanently(),
                        "untransformed".DeactivatesPermanently(),
                        "untransformedNew".Activates(),
                        "untransformedOld".Activates(),
                        ShortSilence,
                        SetQuestComplete(QuestId.RavensTask),
                        "untransformedNew".Says("You've promised to help!", "failure_1", 1.7f, true, SoundType.Default),
                        ShortSilence,
                        "untransformedOld".Says("How could you mess this up?!", "failure_1", 2.1f, true, SoundType.Default),
                        ShortSilence,
                        "untransformedNew".Says("I trusted you!", "failure_2", 1.7f, false, SoundType.Default),
                        "untransformedOld".Says("You'll pay for this!", "failure_2", 1.5f, true, SoundType.Default),
                        ShortSilence,
                        "battleTrigger".Activates(),
                        "untransformedNew".BecomesHostile(false),
                        "untransformedOld".BecomesHostile(false),
                        ProgressSaves,
                        "battleTrigger".DeactivatesPermanently()
                    }),
                ForceEnd
            };

        private PlayerLine[] InstructionAnswers(Func<bool> ritualStarted)
            => new[]
            {
                ScenarioExtensions.ToPlayerLine("Repeat.", "repeat", RepeatRitualHintLines),
                ritualStarted.Then(() => TryAgainLine()),
                ScenarioExtensions.ToPlayerLine("I've got it.", "understood", EndLines)
            };
    }
}
