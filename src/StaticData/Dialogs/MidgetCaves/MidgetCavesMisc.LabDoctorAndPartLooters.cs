/*
 * Registers three scripted midget-cave dialog scenarios in a DialogRepository, one per static
 * method, each under its own DialogScenarioId. Each scenario is one ordered argument list of
 * DialogLine steps. Most steps come from extension methods on actor id strings such as "drMidget",
 * "assistant" or "partCurier1". The rest are shared DialogRepository steps such as ShortSilence,
 * Blackout and RestoreCamera. The doctor's-plan and part-looters scenarios end by turning actors
 * hostile. The part-looters scenario also reads a flag in the player's dialog knowledge and later
 * sets it.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        #region Misc dialog scns

        /// <summary>
        /// Builds the lab-failure scene: the failed experiment, Morzok's threats, and the doctor
        /// alone afterwards hinting at rage powder. It only registers the scenario; nothing plays
        /// here.
        /// </summary>
        static void AddLabStabilizationTestsDialog(DialogRepository repo)
        {
            // The steps form three blocks separated by Blackout steps. In the first block,
            // "subject" enters animation state 1 between its two groans. It leaves that state only
            // after the stabilizer step and a Silence, with ExitsAnimationState(-1). The first
            // Blackout is followed at once by morzok's Disappears, so the next exchange is between
            // drMidget and the assistant. The second Blackout removes assistant, subject and
            // morzok, so the closing monologue involves drMidget alone. Turns(ToPlayer) and
            // Turns(FromPlayer) alternate between lines to reorient him. The list ends with a
            // third Blackout and drMidget disappearing.
            repo.AddStageDialogScenario(DialogScenarioId.LabFailure,
                "drMidget".GetsCameraFocus(),
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                "drMidget".Says("Your Greatness.. here is a fresh subject that was detallarized two...", "intro", 2.8f),
                "morzok".Animates(1, false),
                "morzok".Shouts("YOU'RE WASTING MY TIME.", "dont_waste_time", 1.5f),
                DialogRepository.ShortSilence,
                "drMidget".Says("M-my apologies, sir, we'll start right away!", "start_exp", 2.1f),
                DialogRepository.ShortSilence,
                "assistant".TurnsTo("drMidget"),
                DialogRepository.ShortSilence,
                "assistant".TurnsTo("morzok"),
                DialogRepository.ShortSilence,
                "assistant".TurnsTo("subject"),
                "assistant".Says("Y-yes, boss...", "yessir_1", 1.5f, false),
                "assistant".TurnsTo("subject"),
                DialogRepository.ShortSilence,
                "assistant".Animates(1),
                DialogRepository.ShortSilence,
                "subject".Says("Ugh...", "groan", 1.5f),
                "subject".EntersAnimationState(1),
                "subject".Says("Nghhhhh...", "groan_2", 1.5f),
                DialogRepository.ShortSilence,
                "drMidget".Says("NO-NO-NO-NO-NO!", "plz_no", 1.5f),
                DialogRepository.ShortSilence,
                "drMidget".Shouts("QUICK! ADMINISTER THE STABILIZER!", "administer_drugs", 1.5f),
                DialogRepository.ShortSilence,
                "assistant".Animates(1),
                DialogRepository.Silence,
                "subject".ExitsAnimationState(-1),
                DialogRepository.ShortSilence,
                "assistant".TurnsTo("morzok"),
                "drMidget".TurnsTo("morzok"),
                "drMidget".Says("Sir!.. I-I can explain!", "i_can_explain", 1.7f),
                DialogRepository.ShortSilence,
                "drMidget".Says("I'll fix it... p-please!...", "i_can_fix", 1.3f),
                DialogRepository.ShortSilence,
                "morzok".Shouts("USELESS WORMS!", "curses", 2f),
                DialogRepository.ShortSilence,
                "morzok".Shouts("YOU DARED TO FAIL ME FOR THE LAST TIME!", "last_time_i_swear", 2f),
                DialogRepository.ShortSilence,
                "morzok".Shouts("MAKE IT WORK OR I'LL BURN YOUR SKIN OFF!", "make_it_work", 2f),
                DialogRepository.ShortSilence,
                DialogRepository.Blackout,
                "morzok".Disappears(),
                DialogRepository.ShortSilence,
                "drMidget".TurnsTo("assistant"),
                DialogRepository.ShortSilence,
                "assistant".TurnsTo("drMidget"),
                "assistant".Says("Phew... that was a close one, boss...", "close_one", 1.7f),
                DialogRepository.ShortSilence,
                "drMidget".Says("Put him with the others, I need to think.", "piss_off", 2f),
                "drMidget".Turns(DialogRepository.ToPlayer),
                DialogRepository.Silence,
                DialogRepository.Blackout,
                "assistant".Disappears(),
                "subject".Disappears(),
                "morzok".Disappears(),
                DialogRepository.ShortSilence,
                "drMidget".Says("It's almost time for the Growth Extractor demonstration...", "almost_ready", 2.1f),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.ToPlayer),
                DialogRepository.ShortSilence,
                "drMidget".Says("Fuck...", "fuck_1", 1f),
                DialogRepository.ShortSilence,
                "drMidget".Shouts("FUCK!!!", "fuck_2", 1f),
                DialogRepository.ShortSilence,
                "drMidget".Says("Master will give all the credits to that daft cunt Grazmar...", "fkn_grazmar", 4f),
                DialogRepository.ShortSilence,
                "drMidget".Says("Unless...", "unless", 1.5f),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.FromPlayer),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.ToPlayer),
                DialogRepository.ShortSilence,
                "drMidget".Says("Yes! That might work... if only I had any <i>rage powder</i> left...", "idea_n_hint", 1.5f),
                DialogRepository.Blackout,
                "drMidget".Disappears());
        }

        /// <summary>
        /// Builds the doctor's plotting monologue and the hero's interruption. Hostility here is
        /// reached only through the player's reply branch, not as a top-level step.
        /// </summary>
        static void AddDoctorsPlan(DialogRepository repo)
        {
            // The scenario opens with SilenceFor(1.5f) before the camera focuses on drMidget, then
            // runs the explanation lines. HeroMovesForwardFor(2.3f) comes before drMidget turns to
            // the player and shouts, so he reacts once the hero has moved. The final step is
            // SaysOneOf with a lambda returning an array that holds exactly one player line. That
            // line, made by ScenarioExtensions.ToPlayerLine, carries its own lambda for follow-up
            // lines: an imp handshake and two imp remarks, then drMidget.BecomesHostile. Both the
            // option array and the follow-up array are created only when their lambdas are
            // invoked, not when this method runs.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetDoctorPlan,
                DialogRepository.SilenceFor(1.5f),
                "drMidget".GetsCameraFocus(),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.FromPlayer),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.ToPlayer),
                "drMidget".Says("You've left me no other choice, Grazmar...", "ur_fault", 2f),
                DialogRepository.ShortSilence,
                "drMidget".Says("A bit of stable Tainted blood and... the rage powder, yes", "adding_ingredients", 5f),
                DialogRepository.ShortSilence,
                "drMidget".Says("But I don't have any left here...", "none_left", 3f),
                DialogRepository.ShortSilence,
                "drMidget".Says("That hophead cook might have some... right!", "where_to_find", 3f),
                DialogRepository.ShortSilence,
                "drMidget".Turns(DialogRepository.FromPlayer),
                "drMidget".Says("Okay, now increase the heat in the cauldron,", "explain_plan_1", 4f),
                DialogRepository.ShortSilence,
                "drMidget".Says("so the Concentrator cristal absorbs everything fast...", "explain_plan_2", 5f),
                DialogRepository.ShortSilence,
                "drMidget".Says("And it would look like Grazmar's department failure!", "explain_plan_3", 5f),
                DialogRepository.ShortSilence,
                DialogRepository.HeroMovesForwardFor(2.3f),
                "drMidget".Turns(DialogRepository.ToPlayer),
                "drMidget".Shouts("Who the fuck are you?!", "tf_r_u", 2f),
                DialogRepository.ShortSilence,

                "drMidget".Says("Berserks are not allowed here without any specialists!", "shoo", 4f),
                DialogRepository.ShortSilence,

                "drMidget".Shouts("I call the guards now!", "alarms_guards", 2f),
                DialogRepository.ShortSilence,

                "player".SaysOneOf(
                    () => new[]
                    {
                        ScenarioExtensions.ToPlayerLine("There are no guards left, mate.", "no_guards_left",
                            () => new DialogLine[]
                            {
                                DialogRepository.ShortSilence,
                                DialogRepository.ImpHandshakes(false),
                                "imp".Says("Wow, you came up with that one-liner by yourself?", "one_liner_joke", 1.5f),
                                DialogRepository.ShortSilence,
                                "imp".Says("Atta boy!", "good_boy", 1.5f),
                                DialogRepository.ShortSilence,
                                "drMidget".BecomesHostile()
                            })
                    }));
        }

        /// <summary>
        /// Builds the part-couriers scene. The first step is a Then branch keyed on the
        /// PartLootersSeen knowledge flag, and the scene's own steps set that flag near the end.
        /// Both the branch and the main sequence finish with all three couriers hostile.
        /// </summary>
        static void AddPartLooters(DialogRepository repo)
        {
            // The anonymous object only names the condition for readability at the call below. The
            // flag is read inside a lambda, so it is evaluated whenever the condition is invoked,
            // not when the scenario is registered.
            var conditions = new
            {
                PartLootersSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.PartLootersSeen)
            };
            // The first argument is the Then branch for the flag. It turns partCurier1,
            // partCurier2 and partCurier3 hostile, moves the hero forward for 1.5, and ends with
            // ForceEnd. The remaining arguments are the full scene. partCurier1 and partCurier2
            // each Animates(1) and then MorphsIn(MonsterTypeId.HairyMidgetEyePatch) just before
            // shouting; partCurier3 never morphs. RestoreCamera precedes the imp's entrance and
            // ImpGrowsUp, then the camera refocuses on partCurier3. After "TO ARMS!",
            // RestoreCamera runs again and the Knowledge step writes PartLootersSeen = true. Only
            // then do the three couriers turn hostile. A later evaluation of the condition
            // therefore reads true.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetPartLooters, conditions.PartLootersSeen.Then(() => new DialogLine[]
                {
                    "partCurier1".BecomesHostile(),
                    "partCurier2".BecomesHostile(),
                    "partCurier3".BecomesHostile(),
                    DialogRepository.HeroMovesForwardFor(1.5f),
                    DialogRepository.ForceEnd
                }),
                "partCurier1".Turns(DialogRepository.FromPlayer),
                "partCurier3".GetsCameraFocus(),
                DialogRepository.ShortSilence,

                "partCurier1".Says("Ugh... fucking thing is three times bigger than you.", "3_times_bigger", 2.1f),
                "partCurier3".TurnsTo("partCurier1"),
                DialogRepository.ShortSilence,

                "partCurier2".Says("I'm telling you, I SAW IT!", "i_saw_it", 1.2f),
                DialogRepository.ShortSilence,

                "partCurier2".Says("Tiny creepy hands, they were grabbing the sword from within his bag!",
                    "ptsd_flashback", 2.3f),
                "partCurier3".TurnsTo("partCurier2"),
                DialogRepository.ShortSilence,


                "partCurier1".Animates(1),
                "partCurier1".MorphsIn(MonsterTypeId.HairyMidgetEyePatch),
                "partCurier1".Shouts("BULLSHIT!", "bullshit", 1.7f, false),
                DialogRepository.SilenceFor(0.2f),

                "partCurier2".Animates(1),
                "partCurier2".MorphsIn(MonsterTypeId.HairyMidgetEyePatch),
                "partCurier2".Shouts("PISS OFF!", "f_off", 2f),
                DialogRepository.ShortSilence,

                "partCurier3".Shouts("SHUT UP YOU TWO!!!", "shut_up", 1.5f),
                DialogRepository.ShortSilence,
                "partCurier3".TurnsTo("partCurier1"),
                DialogRepository.ShortSilence,
                "partCurier3".TurnsTo("partCurier2"),

                "partCurier3".Says("We'll be FUCKING EVISCERATED if we ain't bringing the Part soon enough!", "back_to_work", 2.3f),
                DialogRepository.HeroMovesForwardFor(1.5f),
                DialogRepository.ShortSilence,

                DialogRepository.RestoreCamera,
                DialogRepository.ShortSilence,
                DialogRepository.ImpGrowsUp(false),
                "imp".Says("I would assume, gentlemen, it is the hands of mine you were talking about.", "itsa_me", 2.9f),
                DialogRepository.ShortSilence,

                "imp".Says("Hopefully, you've quite enjoyed the performance.", "snarky_perfomance", 2.2f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpSquints(false),

                "partCurier3".GetsCameraFocus(),

                DialogRepository.ShortSilence,
                "partCurier1".Turns(DialogRepository.ToPlayer),
                "partCurier3".Turns(DialogRepository.ToPlayer),

                "partCurier1".Says("Who in the hell..", "tf_r_u", 1f, false),
                DialogRepository.ImpAgrees(false),
                DialogRepository.ShortSilence,

                "partCurier2".Shouts("TO ARMS!", "to_arms", 1.1f),

                DialogRepository.ShortSilence,
                DialogRepository.RestoreCamera,
                DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.PartLootersSeen = true;}),
                "partCurier1".BecomesHostile(),
                "partCurier2".BecomesHostile(),
                "partCurier3".BecomesHostile());
        }

        #endregion
    }
}
