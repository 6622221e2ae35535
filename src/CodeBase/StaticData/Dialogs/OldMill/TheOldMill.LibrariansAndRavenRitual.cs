/*
 * Registers two stage-dialog scenarios for the old mill library with a DialogRepository: one for
 * the librarians and one for a raven and its half-transformed companion. Each method first builds
 * an anonymous object of named conditions, each wrapping a lambda over the player's OldMill dialog
 * knowledge or inventory. It then passes AddStageDialogScenario a flat DialogLine array in which
 * condition.Then blocks choose which sub-sequence plays. Several branches write back into the same
 * knowledge flags and into quest state, so what the player does on one visit decides which branch
 * a later visit takes. Both methods are private static members of the partial TheOldMill class and
 * only add to the repository they are given.
 */
using CodeBase.View.Controllers.Locations.OldMill;
using Assets.CodeBase;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Gameplay.Dialogs.StageDialogs;
using CodeBase.Gameplay.Quests;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Dialogs.Gnome;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.Model;
using Assets.CodeBase.View.Controllers.StageDialogs;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Adds the librarians' scenario, which reacts to how many library pages the player has
        /// passed. The four PassLibraryPage conditions are cumulative: PassLibraryPageN holds only
        /// when flags 1 through N are set and every higher flag is clear, and NoPassAnyLibraryPage
        /// holds when all four are clear. When the flags are set in order, exactly one of these
        /// five conditions is true at a time. With a gap, for example page 2 set but page 1 clear,
        /// none of them is true and no page branch applies.
        /// </summary>
        private static void AddMillLibraryLibrarians(DialogRepository repo)
        {
            // The conditions are grouped into an anonymous object so the scenario below reads as
            // If.Name.Then(...). Each flag is read inside a lambda handed to
            // DialogRepository.Condition instead of being read once here. Worked case: with pages
            // 1 and 2 passed, PassLibraryPage2 is true, PassLibraryPage1 is false because page 2
            // is set, and PassLibraryPage3 is false because page 3 is clear.
            var If = new
            {
                IntroNotSeen = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.FirstTimeSeenMillLibraryLibrarians),
                FirstTimeNoAnyLibraryPage = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.FirstTimeAfterPassPage1),
                FirstTimePassOneLibraryPageSeen = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.FirstTimeAfterPassPage2),
                NoPassAnyLibraryPage = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage1 
                                                                        && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage2 
                                                                        && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage3 
                                                                        && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage4),
                PassLibraryPage1 = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage1 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage2 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage3 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage4),
                PassLibraryPage2 = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage1 
                                                                    && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage2 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage3 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage4),
                PassLibraryPage3 = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage1 
                                                                    && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage2 
                                                                    && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage3 
                                                                    && !DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage4),
                PassLibraryPage4 = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage1 
                                                                    && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage2 && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage3 
                                                                    && DialogRepository.Player.Knowledge.Dialogs.OldMill.PassLibraryPage4),
                HasPage = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.LibraryPage1)),
                HasPage2 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.LibraryPage2)),
                HasPage3 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.LibraryPage3)),
                HasPage4 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.LibraryPage4)),
                RavenAndUntransformedIntroSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedIntroSeen),
                TellRitual = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.DontTellRitual),
            };

            // The camera focus and short silence come before every branch, so each visit opens
            // with the same framing whatever the page count. The branches that follow are listed
            // from no pages passed up to all four. Because their conditions exclude one another
            // when the flags were set in order, their order does not change which one plays.
            repo.AddStageDialogScenario(
                DialogScenarioId.MillLibraryLibrarians,
                new DialogLine[]{
                    "cameraFocus".GetsCameraFocus(),
                    DialogRepository.ShortSilence,
                    If.NoPassAnyLibraryPage.Then(() =>
                    {
                        // Played when no page flag is set. It focuses the camera a second time,
                        // restores it after the two lines, and closes with ForceEnd. Its lines go
                        // through Local(), unlike those of the other branches.
                        return new DialogLine[]{
                            "cameraFocus".GetsCameraFocus(),
                            "librarian1".Says("What are you doing here?".Local(),
                                "nolibpage",
                                3f),
                            DialogRepository.ShortSilence,
                            "librarian2".Says("Everyone can read in the library. What are you implying?".Local(),
                                "nolibpage_1",
                                3.5f),
                            DialogRepository.ShortSilence,
                            DialogRepository.RestoreCamera,
                            DialogRepository.ForceEnd,
                        };
                    }),

                    If.PassLibraryPage1.Then(() =>
                    {
                        // Played when only page 1 has been passed. Unlike the zero-page and
                        // four-page branches, it stops after RestoreCamera and has no ForceEnd of
                        // its own.
                        return new DialogLine[]{
                            "librarian2".Says("Oh, good! This one is yours, right?", "02_this_mine", 2.2f),
                            DialogRepository.ShortSilence,
                            "librarian1".Says("Well done, traveler.", "03_well_traveler", 1.9f),
                            DialogRepository.ShortSilence,
                            "librarian2".Says("We hope that you'll find your way back home well!", "04_hope_you_find", 2.0f),
                            DialogRepository.RestoreCamera,
                        };
                    }),
                    If.PassLibraryPage2.Then(() =>
                    {
                        // Played when pages 1 and 2 have been passed. The text matches the
                        // one-page exchange with the two librarians' parts swapped, and each line
                        // has its own key. A short silence follows the camera restore, and there
                        // is no ForceEnd.
                        return new DialogLine[]{
                            "librarian1".Says("Oh, good! This one is yours, right?", "05_this_mine_2", 2.2f),
                            DialogRepository.ShortSilence,
                            "librarian2".Says("Well crossed, wayfarer.", "06_well_traveler_2", 1.6f),
                            DialogRepository.ShortSilence,
                            "librarian1".Says("We hope that you'll find your way back home well!", "07_hope_you_find_2", 2f),
                            DialogRepository.RestoreCamera,
                            DialogRepository.ShortSilence,
                        };
                    }),
                    If.PassLibraryPage3.Then(() =>
                    {
                        // With three pages, a third librarian joins.
                        return new DialogLine[]{
                            "librarian1".Says("Wait! This one is yours, right?", "08_this_mine_3", 2.6f),
                            DialogRepository.ShortSilence,
                            "librarian2".Says("Um... You are the good one?", "09_you_the_good_3", 1.9f),
                            DialogRepository.ShortSilence,
                            "librarian3".Says("Almost there as we can see. Farewell.", "10_farewell_4",
                                2.3f),
                            DialogRepository.ShortSilence,
                            "librarian2".Says("Br-r-r! Be careful out there.", "11_be_careful_3", 1.6f),
                            DialogRepository.ShortSilence,
                            DialogRepository.RestoreCamera,
                        };
                    }),
                    If.PassLibraryPage4.Then(() =>
                    {
                        // Played only when all four page flags are set. It is a single librarian2
                        // line, followed by the camera restore, a silence, and ForceEnd.
                        return new DialogLine[]{
                            "librarian2".Says("Thank you! Now leave us alone.", "19_thank_you", 2.9f),
                            DialogRepository.RestoreCamera,
                            DialogRepository.ShortSilence,
                            DialogRepository.ForceEnd,
                        };
                    }),
                }
            );
        }

        /// <summary>
        /// Adds the scenario for the raven and its untransformed friend. Before any branch, the
        /// hero is moved with HeroMovesTo(1) and the camera is focused. Three top-level branches
        /// follow in this order: ritual completed, intro not yet seen, and intro seen. The branches
        /// write the RavenAndUntransformedIntroSeen, RitualStarted and RitualResult flags.
        /// RitualCompleted is only read in this method.
        /// </summary>
        private static void AddMillLibraryRavenAndUntransformed(DialogRepository repo)
        {
            // IntroSeen and IntroNotSeen read the same flag with opposite sense, so exactly one of
            // them holds when checked. RitualCompleted is independent of both and can be true
            // together with either.
            var If = new
            {
                IntroSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedIntroSeen),
                IntroNotSeen = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedIntroSeen),
                RitualCompleted = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedRitualCompleted),
                RitualResult = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.RavenAndUntransformedRitualResult),
            };

            // RitualCompleted is placed ahead of the intro branches and closed with ForceEnd. In
            // the lines shown, starting the ritual is offered only after IntroSeen has been set.
            // As a result, a player who reaches a completed ritual normally also satisfies
            // IntroSeen, and the branch order is what puts the completion scene first.
            repo.AddStageDialogScenario(
                DialogScenarioId.MillLibraryRavenAndUntransformed,
                new DialogLine[]{
                    DialogRepository.HeroMovesTo(1),
                    "cameraFocus".GetsCameraFocus(),
                    If.RitualCompleted.Then(() =>
                    {
                        // Closing scene after a completed ritual.
                        // RavenAndUntransformedRitualResult is set to true just before ForceEnd,
                        // so the flag is written only once the lines before it in the array have
                        // been reached. Several of these lines share the "intro_1" key with lines
                        // in other branches.
                        return new[]{
                            "untransformed".Says("Oh, YES! It worked, hurray!", "intro_1", 2.7f),
                            DialogRepository.ShortSilence,
                            "raven".Says("Cawcaw! Mwaaah!! Is he really back to normal?", "intro_1",
                                2.6f),
                            DialogRepository.ShortSilence,
                            "player".Says("He is! Where are your manners? You just kissed your buddy!", "r_2_hooray"),
                            DialogRepository.ShortSilence,
                            "raven".Says("I-I didn't mean to! Stupid ritual, ew!", "intro_1",
                                2.8f),
                            DialogRepository.ShortSilence,
                            "woodsman".Says("Oi, what are you doing here? The Library is over there!", "r_3_overthere"),
                            DialogRepository.ShortSilence,
                            DialogRepository.Knowledge(x => x.Dialogs.OldMill.RavenAndUntransformedRitualResult = true),
                            DialogRepository.ForceEnd,
                        };
                    }),
                    
                    If.IntroNotSeen.Then(() =>
                        {
                            // First meeting. The raven turns toward the player after the imp
                            // interrupts, and the player gets two choices. IntroSeen is set only
                            // inside the "accept_1" path. Choosing "skip_1" therefore leaves the
                            // flag clear, and the next visit replays this whole intro. Every path
                            // out of this branch ends in ForceEnd.
                            return new DialogLine[]{
                                "cameraFocus".GetsCameraFocus(),
                                "raven".Says("Maybe I can bring you anything else?", "intro_1", 1.9f),
                                DialogRepository.ShortSilence,
                                "untransformed".Says("Nothing can help me! I'm stuck like this for eternity!", "intro_1",
                                    2f),
                                DialogRepository.ShortSilence,
                                "untransformed".Says("<shake a=0.15>*sobs*</shake>", "sobs", 1.5f, false),
                                "raven".Says("No-no-no, it's gonna be okay! We'll figure out how to fix you...", "intro_2",
                                    2.8f),
                                DialogRepository.ShortSilence,
                                "imp".Says("Ahem.", "intervenes", 0.8f),
                                "raven".Turns(DialogRepository.ToPlayer),
                                "raven".Says("BA-CAWK! Who the heck are you?", "intro_3", 2.2f),
                                DialogRepository.ShortSilence,
                                "player".SaysOneOf(
                                    "Just your neighbourhood Hero. What's wrong with your friend there?".ToPlayerLine("accept_1", () =>
                                    {
                                        return new[]{
                                            DialogRepository.ShortSilence,
                                            "imp".Says("More interesting question here is who are you two?", "a_1_plot_1", 2.1f),
                                            DialogRepository.ShortSilence,
                                            "raven".Says("Students of the Mill, can't you see?", "a_1_plot_1", 2.2f),
                                            DialogRepository.ShortSilence,
                                            "untransformed".Says("Dumbass, of course they can't! I look like a monster!", "a_1_plot_1", 1.5f),
                                            DialogRepository.ShortSilence,
                                            "imp".Says("And I assume your buddy here wasn't looking like a raven either?", "a_1_plot_2", 2.8f),
                                            DialogRepository.ShortSilence,
                                            "raven".Says("Yes! And now we're locked here, in the Forbidden Section of Library.", "a_1_plot_2", 2.2f),
                                            "untransformed".Says("And I'm stuck mid-transformed!", "a_1_plot_2", 1.5f),
                                            DialogRepository.ShortSilence,
                                            "raven".Says("Could've been worse, we might've ended up turned to leeches!", "a_1_plot_3", 2.1f),
                                            "untransformed".Says("<shake a=0.15>*sobs*</shake>", "sobs", 2.5f, false),
                                            "raven".Says("We have everything that's needed to make a ritual!.. I think.", "a_1_plot_4", 2.9f),
                                            "raven".Turns(DialogRepository.FromPlayer),
                                            DialogRepository.ShortSilence,
                                            "raven".Says("There should be potions are for stabilizing transfiguration!", "a_1_plot_5", 2.5f),
                                            DialogRepository.ShortSilence,
                                            "untransformed".Says("But we don't know how it works! We're just freshmen here!", "a_1_plot_3", 1.5f),
                                            DialogRepository.ShortSilence,
                                            "raven".Says("So we can't calculate other conditions!", "a_1_plot_6", 2.5f),
                                            "imp".Says("I see there's a note on that table?", "a_1_plot_3", 2.5f),
                                            DialogRepository.ShortSilence,
                                            DialogRepository.Knowledge(x =>
                                                x.Dialogs.OldMill.RavenAndUntransformedIntroSeen = true),
                                            "player".SaysOneOf(
                                                "Let's start the ritual.".ToPlayerLine("a_2_ritual_start", () =>
                                                {
                                                    // The ritual start sequence runs in this order: the
                                                    // RitualStarted knowledge flag and the RavensTask
                                                    // quest step are written first, then the imp speaks,
                                                    // then the "ritual" object's
                                                    // LibraryRitualDirector.StartRitual() is called.
                                                    // After that the raven's DialogInteractor component
                                                    // is disabled and the dialog ends. The same sequence
                                                    // appears in the IntroSeen branch with a different
                                                    // imp line.
                                                    return new[]{
                                                        DialogRepository.Knowledge(x =>
                                                            x.Dialogs.OldMill.RavenAndUntransformedRitualStarted =
                                                                true),
                                                        DialogRepository.SetQuestStep(QuestId.RavensTask,
                                                            QuestStepId.HelpTheRavenAndUntransformed),
                                                        "imp".Says("You'd better have everything prepared, kid.", "a_2_rs_gl",
                                                            2.5f),
                                                        DialogRepository.ShortSilence,
                                                        "ritual".Executes(x => x.GetComponent<LibraryRitualDirector>().StartRitual()),
                                                        "raven".Executes(x => x.GetComponent<DialogInteractor>().enabled = false),
                                                        DialogRepository.ForceEnd,
                                                    };
                                                }),
                                                "I need to prepare first.".ToPlayerLine("a_2_later", () =>
                                                {
                                                    // Repeats the hint about three components, invisible
                                                    // potions and the written order. It then sets the
                                                    // same quest step as the start path, so RavensTask
                                                    // reaches HelpTheRavenAndUntransformed whether or
                                                    // not the ritual begins. RitualStarted is not set on
                                                    // this path.
                                                    return new[]{
                                                        "imp".Says("So, again, what do we need?", "a_2_l_conditions_1", 1.4f),
                                                        DialogRepository.ShortSilence,
                                                        "raven".Says("There are three components.", "a_2_l_conditions_1", 1.2f),
                                                        DialogRepository.ShortSilence,
                                                        "raven".Says("Potions are invisible in the light, but they are on the table.", "a_2_l_conditions_2", 2.3f),
                                                        DialogRepository.ShortSilence,
                                                        "raven".Says("The order of how to use them on that paper there as well.", "a_2_l_conditions_3", 2.5f),
                                                        DialogRepository.ShortSilence,
                                                        "raven".Says("But we need to ask someone, who knows what else is missing!", "a_2_l_conditions_4", 2.9f),
                                                        DialogRepository.SetQuestStep(QuestId.RavensTask,
                                                            QuestStepId.HelpTheRavenAndUntransformed),
                                                        DialogRepository.ForceEnd,
                                                    };
                                                }),
                                                "I don't have time for this.".ToPlayerLine("skip", () =>
                                                {
                                                    // Ends at once without touching the quest step.
                                                    // IntroSeen has already been set above, so the next
                                                    // visit still goes to the IntroSeen branch.
                                                    return new[]{
                                                        DialogRepository.ForceEnd,
                                                    };
                                                })
                                            ),
                                        };
                                    }),
                                    "Doesn't matter, I don't have time for this.".ToPlayerLine("skip_1", () =>
                                    {
                                        // Leaving before the exposition: the raven answers, turns
                                        // toward the player and back again, and the dialog ends.
                                        // Nothing is written to knowledge or quests here, so the
                                        // intro is still unseen on the next visit.
                                        return new[]{
                                            DialogRepository.ShortSilence,
                                            "raven".Says("Go away then, we're busy!", "s_1_go_away", 2.2f),
                                            "raven".Turns(DialogRepository.ToPlayer),
                                            "raven".Turns(DialogRepository.FromPlayer),
                                            DialogRepository.ForceEnd,
                                        };
                                    })
                                ),
                            };
                        }
                    ),
                    
                    If.IntroSeen.Then(() =>
                        {
                            // Repeat visit after the intro. Two short lines lead into the same
                            // three-way choice that ends the intro's accept path. Its option keys
                            // carry the "intro_seen"/"i_s" prefixes instead.
                            return new[]{
                                "raven".Says("We should just do it, you can't stay like this!", "introseen_1", 1.7f),
                                "untransformed".Says("What if it makes it worse! We shouldn't have come here at all!", "introseen_1", 2.5f),
                                "player".SaysOneOf(
                                    "I'm ready to start the ritual.".ToPlayerLine("intro_seen_accept", () =>
                                    {
                                        // Same start sequence as the intro's ritual start: flag,
                                        // quest step, imp line, StartRitual, then the raven's
                                        // DialogInteractor is disabled before ForceEnd. Only the
                                        // imp's line and its key differ.
                                        return new[]{
                                            DialogRepository.Knowledge(x =>
                                                x.Dialogs.OldMill.RavenAndUntransformedRitualStarted =
                                                    true),
                                            DialogRepository.SetQuestStep(QuestId.RavensTask,
                                                QuestStepId.HelpTheRavenAndUntransformed),
                                            "imp".Says("You got this, kid.", "i_s_a_gl", 2.5f),
                                            DialogRepository.ShortSilence,
                                            "ritual".Executes(x => x.GetComponent<LibraryRitualDirector>().StartRitual()),
                                            "raven".Executes(x => x.GetComponent<DialogInteractor>().enabled = false),
                                            DialogRepository.ForceEnd,
                                        };
                                    }),
                                    "I need to make preparations.".ToPlayerLine("i_s_later", () =>
                                        {
                                            // Mirrors the intro's preparation path under "i_s_"
                                            // keys. The last raven line differs, pointing to
                                            // someone who knows how to apply the potions. The
                                            // quest step is set again here and is a repeat write
                                            // if it is already set.
                                            return new[]{
                                                "imp".Says("Again, what do we need to know?", "i_s_l_conditions_1", 2.5f),
                                                DialogRepository.ShortSilence,
                                                "raven".Says("There are three components.", "i_s_l_conditions_1", 1.2f),
                                                DialogRepository.ShortSilence,
                                                "raven".Says("Potions are invisible in the light, but they are on the table.", "i_s_l_conditions_2", 2.3f),
                                                DialogRepository.ShortSilence,
                                                "raven".Says("The order of how to use them on that paper there as well.", "i_s_l_conditions_3", 2.5f),
                                                DialogRepository.ShortSilence,
                                                "raven".Says("But we need to ask someone, who knows how to apply the potions!", "i_s_l_conditions_4", 2.9f),
                                                DialogRepository.SetQuestStep(QuestId.RavensTask,
                                                    QuestStepId.HelpTheRavenAndUntransformed),
                                                DialogRepository.ForceEnd,
                                            };
                                        }
                                    ),
                                    "I don't have time for this.".ToPlayerLine("i_s_skip", () =>
                                        {
                                            // Only ForceEnd. No flag or quest state changes, so
                                            // while RitualCompleted stays false, the next visit
                                            // lands in this IntroSeen branch again.
                                            return new[]{
                                                DialogRepository.ForceEnd,
                                            };
                                        }
                                    )
                                ),
                            };
                        }
                    ),
                }
            );
        }
    }
}
