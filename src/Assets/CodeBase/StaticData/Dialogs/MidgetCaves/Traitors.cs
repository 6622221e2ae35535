/*
 * Registers the Midget Caves traitors' stage dialog under DialogScenarioId.MidgetTraitors as a
 * tree of dialog lines built from extension helpers. The scenario first checks whether the player
 * has already allied with the traitors and, if so, plays only a short recap. Otherwise it stages
 * the introduction, and every opening reply leads into the shared Acquaintance branch. From there
 * the player can ask questions or move on to WhatHelpDoYouNeed, whose two replies lead to
 * GoodForUs or BadForUs. Both endings record the TraitorsAllied choice, set the same quest step
 * and hand over the delivery passage key, so the recap branch applies after either of them.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace Assets.CodeBase.StaticData.Dialogs.MidgetCaves
{
    /// <summary>
    /// Holds no state. Its only public member is the static AddTo, and the private static methods
    /// supply the branches reached from the deal question.
    /// </summary>
    public class Traitors
    {
        /// <summary>
        /// Builds the whole scenario and adds it to the repository in one call, so nothing is
        /// registered until the final AddStageDialogScenario call. Branches are passed as lambdas
        /// or method groups, so their line arrays are created only when something invokes them, not
        /// while AddTo runs.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            // Bundles the two conditions this dialog tests under one local, so branches read as
            // If.X.Then(...). Each condition wraps a lambda, so the player's choices and knowledge
            // are read whenever the condition is evaluated rather than captured once here.
            // TraitorsAllied is written by GoodForUs and BadForUs, and TraitorsReasonsHeard is set
            // inside the "we_already" branch below.
            var If = new
            {
                TraitorsAllied = Condition(() => PlayerChoices.Contain(Choice.TraitorsAllied)),
                TraitorsReasonsHeard = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.TraitorsReasonsHeard)
            };

            // A local function, so all three opening replies in the scenario can pass the same
            // method group and reach one shared conversation. Unlike the static methods below, it
            // can use the If local captured from AddTo.
            DialogLine[] Acquaintance()
            {
                // The player's question set is produced by a lambda, so it can be built again with
                // the current knowledge. The first option appears only when TraitorsReasonsHeard
                // is true, and the "we_already" branch sets that flag as its first step, so
                // hearing the reasons once unlocks the direct "Right. What kind of help" reply.
                // The nested "ask_another" reply and the machine question both end with MoveTo(1),
                // the same number passed to SaysOneOfWithLoop. The two help replies continue into
                // WhatHelpDoYouNeed instead.
                return new DialogLine[]
                {
                    ShortSilence,
                    ImpOu(false),

                    "imp".Says("*shush! I'll do the talking, this is interesting!*", "shush", 2f),
                    ShortSilence,

                    "imp".Says("Good, uh, evening! Lovely place you've got here!", "introduction", 1.7f),
                    ShortSilence,

                    "leadTraitor".Says("Thank you. We were waiting for you.", "waiting", 2.4f),
                    ShortSilence,

                    "leadTraitor".Says("That may sound unexpected, I know, but you and us happen to be on the same side.", "same_side", 3.2f),
                    ShortSilence,

                    ImpSquints(false),

                    "imp".Says("Huh! Is that so?", "is_that_so", 1.7f),
                    "leadTraitor".Says("You're here to rescue those, who were brought in last night, aren't you?", "rescue", 3.4f),
                    ShortSilence,

                    "imp".Says("Correct. And?", "correct", 2f),
                    ShortSilence,

                    "leadTraitor".Says("And WE don't like the way things are here.", "dissaprove", 2.4f),
                    ShortSilence,

                    "leadTraitor".Says("We were better off being just a bunch of peaceful scientists and artifactors.", "good_ol_days", 2.1f),
                    ShortSilence,

                    "leadTraitor".Says("Fulfilling small orders for the Brotherhood...", "brotherhood_hint", 1.4f),
                    ShortSilence,

                    "leadTraitor".Says("But no, Morzok decided to go for something bigger.", "morzok_story", 1.4f),
                    ShortSilence,

                    "leadTraitor".Says("Grabbed one of those damned things and made us build a machine...", "machine", 2.8f),
                    ShortSilence,

                    "leadTraitor".Says("...that fuses him with even more might and power.", "power", 1.8f),
                    ShortSilence,

                    "leadTraitor".Says("It uses living people as a... supply.", "supply", 2f),
                    ShortSilence,

                    ImpOu(false),

                    "leadTraitor".Says("I tell ya, he’s insane, we need to stop him!", "act_fast", 2.3f),
                    ShortSilence,

                    "player".SaysOneOfWithLoop(1, () => new PlayerLine[]
                    {
                        If.TraitorsReasonsHeard.Then(() => ScenarioExtensions.ToPlayerLine("Right. What kind of help do you need?", "right_what_help", WhatHelpDoYouNeed)),

                        ScenarioExtensions.ToPlayerLine(
                            "We? Is it WE already?",
                            "we_already",
                            () => new DialogLine[]
                            {
                                Knowledge(x => x.Dialogs.MidgetCaves.TraitorsReasonsHeard = true),

                                "leadTraitor".Says("My friends and I...", "my_friends_and_i", 1.1f),
                                ShortSilence,

                                "leadTraitor".Says("We regret we were a part of it. We can’t stand it any more!", "regret", 2.9f),
                                ShortSilence,

                                "leadTraitor".Says("But Morzok possess extreme power, we can’t resist him openly.", "extreme_power", 3f),
                                ShortSilence,

                                "leadTraitor".Says("So we're going to sabotage and destroy the machine, and set prisoners free.", "claims", 3f),
                                ShortSilence,

                                "leadTraitor".Says("Thus, we're all on the same side, see?", "same_side_again", 1.8f),
                                ShortSilence,

                                "imp".Says("So you need our help, m-hm.", "need_our_help", 2f, false),
                                ShortSilence,

                                "player".SaysOneOf(
                                    ScenarioExtensions.ToPlayerLine("What kind of help do you need?", "what_help", WhatHelpDoYouNeed),
                                    ScenarioExtensions.ToPlayerLine("I need to ask you another thing.", "ask_another", () => new DialogLine[]
                                        {
                                            MoveTo(1)
                                        })),
                            }),

                        ScenarioExtensions.ToPlayerLine("This machine you are talking about. What is it for?", "what_is_machine_for", () => new DialogLine[]
                        {
                            "leadTraitor".Says("H-mm, how should I put this? For extracting and transferring well... growth.", "growth_extraxtor", 6f),
                            ShortSilence,

                            "leadTraitor".Says("While converting enemies to our kind!", "also_converts", 4f),
                            ShortSilence,

                            "leadTraitor".Says("Brilliant and elegant solution! The ultimate weapon!", "ulitmate_weapon", 4f),
                            ShortSilence,

                            "leadTraitor".Says("Although, the first model had... imperfections and blew up.", "first_version", 5f),
                            ShortSilence,

                            "leadTraitor".Says("But the second one is even more powerful!", "second_more_powerfull", 5f),
                            ShortSilence,

                            "leadTraitor".Says("That's why we need to stop Morzok!", "stop_morzok", 3f),
                            ShortSilence,

                            MoveTo(1)
                        })
                    })
                };
            }

            // The TraitorsAllied branch comes first and closes with ForceEnd. It holds only the
            // reminder about the permit, while the lines after it stage the first meeting. The
            // camera is focused on leadTraitor while he briefs traitor1 and the hero moves back,
            // and it is restored only after the introductions, just before the player chooses. The
            // three opening replies differ in text and key ("yes", "no", "fight"), but all pass
            // Acquaintance, so even the hostile reply continues the same conversation.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetTraitors,
                If.TraitorsAllied.Then(() => new DialogLine[]
                {
                    "leadTraitor".Turns(ToPlayer),
                    ShortSilence,

                    "leadTraitor".Says("When ready...", "when_ready", 2f),
                    ShortSilence,
                    
                    "leadTraitor".Says("Use the permit I gave you to enter the delivery passage.", "directions_recap", 3f),
                    ShortSilence,

                    ForceEnd
                }),
                
                SilenceFor(1.5f),

                "leadTraitor".GetsCameraFocus(),
                ShortSilence,
                
                "leadTraitor".Says("... next, Rakchet, you run as fast as you can...", "intro", 3f),
                ShortSilence,
                
                "traitor1".Says("Got it, chief.", "gotcha", 2f, false),
                ShortSilence,

                ShortSilence,
                
                HeroMovesBackFor(seconds: 1.5f),

                "leadTraitor".Turns(ToPlayer),
                ShortSilence,
                
                "leadTraitor".Says("You're finally here!", "a_guest", 3f),
                ShortSilence,

                "leadTraitor".Says("Welcome! I'm Yarney.", "yarney", 3f),
                ShortSilence,

                "leadTraitor".TurnsTo("traitor1"),
                ShortSilence,

                "leadTraitor".Says("These are Rackchet, Jaquill and Narz.", "rackchet_jaquill_narz", 3f),
                ShortSilence,

                "leadTraitor".Turns(ToPlayer),
                ShortSilence,
                
                RestoreCamera,
                ShortSilence,

                "player".SaysOneOf(() => new PlayerLine[]
                {
                    ScenarioExtensions.ToPlayerLine("Um... Hello?", "yes", Acquaintance),
                    ScenarioExtensions.ToPlayerLine("What makes you think I'm interested?", "no", Acquaintance),
                    ScenarioExtensions.ToPlayerLine("Nice to meet you, Yarney. And you, Rackchet. And you both, Jaquill and Narz. You all are dead.", "fight", Acquaintance)
                }));
        }

        /// <summary>
        /// Reached from both help replies in Acquaintance. Whichever reply the player picks here,
        /// the traitors end up allied: "2_yes" goes to GoodForUs and "urge_to_fight" goes to
        /// BadForUs, and neither starts a fight.
        /// </summary>
        private static DialogLine[] WhatHelpDoYouNeed()
        {
            return new DialogLine[]
            {
                "leadTraitor".Says("As I said, the machine is ALMOST finished.", "almost_finished", 5f),
                ShortSilence,
                
                "leadTraitor".Says("I happen to know the delivery route of the core part of it.", "delivery_route", 5f),
                ShortSilence,

                ImpAgrees(false),

                "imp".Says("And you want us to deliver that thing so you could screw it up?", "u_want_us_to_deliever", 5f),
                ShortSilence,

                "leadTraitor".Says("Exactly.", "precisely", 2f),
                ShortSilence,
                
                "leadTraitor".Says("We'll make sure nobody in the labs knows about the intrusion.", "i_secure", 7f),
                ShortSilence,

                "leadTraitor".Says("What do you say?", "is_deal", 2f),
                ShortSilence,

                "player".SaysOneOf(
                    ScenarioExtensions.ToPlayerLine("Weird, but reasonable. Deal.", "2_yes", GoodForUs),
                    
                    ScenarioExtensions.ToPlayerLine("I'm tired of this. Let's make it fast. Take your weapons.", "urge_to_fight", BadForUs))
            };
        }

        /// <summary>
        /// Returns the array typed as IEnumerable&lt;DialogLine&gt;, which ToPlayerLine accepts as
        /// a method group just like the array-returning branches. The choice is recorded and the
        /// quest step set before the key and the directions. The directions reuse the same line
        /// keys ("permit", "slide_down", "shrooms", "closed_door", "good_luck") as BadForUs.
        /// </summary>
        private static IEnumerable<DialogLine> GoodForUs()
        {
            return new DialogLine[]
            {
                ImpAgrees(false),

                "leadTraitor".Says("We're... Thank you! Thank you.", "thank_you", 2f),
                ShortSilence,
                
                Knowledge(x => x.Choices.MidgetCaves.Add(Choice.TraitorsAllied)),

                SetQuestStep(QuestId.UnclesTask, QuestStepId.DeliverMachinePart),

                "leadTraitor".Gives(ItemPrototypeId.DeliveryPassageKey),
                "leadTraitor".Says("Here is a permit to the secure delivery path. You'll need it to enter.", "permit", 5f),
                ShortSilence,

                "leadTraitor".Says("Over here is a slide down leading to the underground lake.", "slide_down", 5f),
                ShortSilence,

                "leadTraitor".Says("At the lake past the elevators, there are lots of green shrooms.", "shrooms", 6f),
                ShortSilence,

                "leadTraitor".Says("Your permit is for the door amidst them.", "closed_door", 6f),
                ShortSilence,

                "leadTraitor".Says("Good luck.", "good_luck", 4f),
                
                ImpHandshakes(true),
                ShortSilence
            };
        }

        /// <summary>
        /// Reaches the same outcome as GoodForUs after the imp smooths over the player's threat:
        /// TraitorsAllied is added, the key is given and the quest moves to DeliverMachinePart.
        /// Here the permit line is said before the key is given and the quest step is set, the
        /// reverse of GoodForUs. Anything that depends on when the key or the quest step arrives
        /// sees that difference.
        /// </summary>
        private static DialogLine[] BadForUs()
        {
            return new DialogLine[]
            {
                ImpOu(false),

                "imp".Says("*Sheesh! What's wrong with you?!*", "wtf", 2f),
                ShortSilence,

                ImpDisagrees(false),
                
                "imp".Says("*You'll have your blood thirst quenched later*", "bloodthirst_quenched", 3f),
                ShortSilence,

                ImpSquints(false),

                "imp".Says("Don't mind him, gentelmen, he gets overexcited sometimes.", "overexcited", 3f),
                ShortSilence,

                "leadTraitor".Says("Uh... N-noted.", "okay_q", 2f),
                ShortSilence,
                
                Knowledge(x => x.Choices.MidgetCaves.Add(Choice.TraitorsAllied)),

                "leadTraitor".Says("Here is a permit to the secure delivery path. You'll need it to enter.", "permit", 5f),
                "leadTraitor".Gives(ItemPrototypeId.DeliveryPassageKey),
                SetQuestStep(QuestId.UnclesTask, QuestStepId.DeliverMachinePart),
                ShortSilence,
                
                "leadTraitor".Says("Over here is a slide down leading to the underground lake.", "slide_down", 5f),
                ShortSilence,

                "leadTraitor".Says("At the lake past the elevators, there are lots of green shrooms.", "shrooms", 6f),
                ShortSilence,

                "leadTraitor".Says("Your permit is for the door amidst them.", "closed_door", 6f),
                ShortSilence,

                "leadTraitor".Says("Good luck.", "good_luck", 4f),
                
                ImpHandshakes(true),
                ShortSilence
            };
        }
    }
}
