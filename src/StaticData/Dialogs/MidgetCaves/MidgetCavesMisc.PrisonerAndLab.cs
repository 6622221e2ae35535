/*
 * Registers stage dialog scenarios for the midget caves prisoner and for several imp remarks in
 * the lab, kitchen and corridor. Each method passes one DialogScenarioId and a sequence of lines
 * to DialogRepository.AddStageDialogScenario. The prisoner encounter is a branching conversation
 * whose outcome is written to knowledge. Sparing him sets his status to Freed and adds a choice;
 * killing him sets Killed and makes him hostile. The weirdo and how-many scenarios read that
 * status through conditions, so they play lines only after the encounter has been settled one way
 * or the other. The other methods are short imp monologues, and all are private static, so they
 * register nothing until called with a repository.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.MidgetCaves
{
   
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Builds the prisoner conversation as nested lambdas that return PlayerLine or DialogLine
        /// arrays, one lambda per branch. The scene focuses the camera on "prisoner" and turns him
        /// toward the player before he speaks; RestoreCamera comes only inside the first branch,
        /// after his lines there. The spare path adds Choice.RanawayPrisonerSpared and sets the
        /// status to Freed before he thanks the player and drops HealingPotionSmall and
        /// ConductiveRing. It then sends a Pacifist achievement update, blacks out and makes him
        /// disappear. The kill path sends an Exterminator update with the same "MidgetPrisoner"
        /// parameter, makes him hostile and sets Killed, adding no choice.
        /// </summary>
        private static void AddMidgetPrisonerDialog(DialogRepository repo)
        {
            // The top-level choice is SaysOneOfWithLoop numbered 1. The "Let's start from the
            // beginning" reply ends with MoveTo(1), the only jump carrying that number, which ties
            // it to this choice. The inner SaysOneOfWithLoop numbered 2 is the target of MoveTo(2)
            // from both the "Who's after you?" answer and the "one more thing" reply. So only the
            // "You've made it, pal" reply and the kill reply end the talk with an outcome
            // recorded; the other replies lead back to a choice point.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetPrisoner,
                ScenarioExtensions.GetsCameraFocus("prisoner"),
                ScenarioExtensions.Turns("prisoner", ToPlayer),
                ScenarioExtensions.Animates("prisoner", 1, true),
                ShortSilence,
                ScenarioExtensions.Says("prisoner", "Wha~!", "intro_wha", 0.2f, true, SoundType.Default),
                ImpOu(false),
                ScenarioExtensions.Says("prisoner", "Don't touch me!!", "intro_dont_touch", 0.3f, true, SoundType.Default),
                ScenarioExtensions.Says("prisoner", "Wait!", "intro_wait", 0.2f, true, SoundType.Default),
                ScenarioExtensions.Shouts("prisoner", "Wait!!!", "intro_wait2", 0.3f, true, SoundType.Default),
                ScenarioExtensions.Says("prisoner", "Wait, man!..", "intro_wait3", 1f, true, SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("prisoner", "Are you...?", "intro_r_u", 1f, true, SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("prisoner", "Are you from the outside...?", "intro_r_u_from_outside", 2f, true, SoundType.Default),
                ShortSilence,
                ImpSquints(false),
                ScenarioExtensions.Says("imp", "You're a chatty one, aren't you?", "intro_chatty", 1.4f, true, SoundType.Default),
                ScenarioExtensions.SaysOneOfWithLoop("player", 1,
                () => new PlayerLine[]
                {
                    ScenarioExtensions.ToPlayerLine("What were you doing in there? Is this a how you guys sleep? And why are you so grimy?",
                    "1_yes",
                    () => new DialogLine[]
                    {
                        ShortSilence,
                        ScenarioExtensions.Says("prisoner", "Uhh... I guess I should've picked an empty one...", "1_y_empty", 1.9f, true, SoundType.Default),
                        ShortSilence,
                        ScenarioExtensions.Says("prisoner", "Nevermind!", "1_y_nvm", 0.9f, true, SoundType.Default),
                        ShortSilence,
                        ScenarioExtensions.Says("prisoner", "You have no idea, how happy I am to see a normal man of a normal HEIGHT!", "1_y_height", 2.3f, true, SoundType.Default),
                        ShortSilence,
                        ScenarioExtensions.Says("prisoner", "Lemme hug you, man!", "1_y_lemme_hug", 1.3f, true, SoundType.Default),
                        RestoreCamera,
                        ShortSilence,
                        ScenarioExtensions.SaysOneOf("player",
                        ScenarioExtensions.ToPlayerLine("Thanks, but stay where you are, would you? Tell us, why were you hiding?",
                        "1_y_why_hide",
                        () => new DialogLine[]
                        {
                            ShortSilence,
                            ScenarioExtensions.Says("prisoner", "They're after me, man!", "1_y_w_after_me", 3f, true, SoundType.Default),
                            ShortSilence,
                            ScenarioExtensions.Says("prisoner", "They are doing something to people there!", "1_y_w_evil", 3f, true, SoundType.Default),
                            ShortSilence,
                            ImpOu(false),
                            ScenarioExtensions.SaysOneOfWithLoop("player", 2,
                            () => new PlayerLine[]
                            {
                                ScenarioExtensions.ToPlayerLine("They... what exactly they are doing to people?",
                                    "2_a",
                                    () => new DialogLine[]
                                    {
                                        ScenarioExtensions.Says("prisoner", "I don't know, man...", "2_a_idk", 3f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "No one has ever returned after they took 'em.", "2_a_nooone_returned", 3f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "I've snuck out and guards didn't notice me somehow.", "2_a_snuck_out", 5f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "Have you seen any of these fugly halfings nearby?", "2_a_fugly_nearby", 4f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.SaysOneOf("player",
                                        ScenarioExtensions.ToPlayerLine("This room is near the entrance. You've made it, pal.",
                                            "2_a_a",
                                            () => new DialogLine[]
                                            {
                                                ShortSilence,
                                                ImpAgrees(false),
                                                ScenarioExtensions.Says("imp", "The way's clear, no more halfings.", "2_a_a_clear", 1.8f, true, SoundType.Default),
                                                ShortSilence,
                                                Knowledge(wrapper => { wrapper.Choices.MidgetCaves.Add(Choice.RanawayPrisonerSpared); }),
                                                Knowledge(wrapper => { wrapper.Knowledge.DialogKnowledge.MidgetCaves.MidgetPrisonerStatus = global::Data.Knowledge.Dungeons.MidgetPrisonerState.Freed; }),
                                                ScenarioExtensions.Shouts("prisoner", "AHAHA! AREN'T I THE LUCKY ONE?!", "2_a_a_lucky", 2f, true, SoundType.Default),
                                                ShortSilence,
                                                ScenarioExtensions.Says("prisoner", "Thanks, man! Here is some stuff I've stumbled upon on my way out.", "2_a_a_ty", 4f, true, SoundType.Default),
                                                ScenarioExtensions.Drops("prisoner", ItemPrototypeId.HealingPotionSmall, ItemPrototypeId.ConductiveRing),
                                                ShortSilence,
                                                ImpHandshakes(false),
                                                Execute((controller)=>{ Assets.Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist, 1).AddAchievementParameterToAdd("MidgetPrisoner");}),
                                                Blackout,
                                                ScenarioExtensions.Disappears("prisoner", false)
                                            }),
                                        ScenarioExtensions.ToPlayerLine("Maybe you're right, but there's one more thing.",
                                            "2_a_b",
                                            () => new DialogLine[]
                                            {
                                                MoveTo(2)
                                            }))
                                    }),
                                ScenarioExtensions.ToPlayerLine("Who's after you?",
                                    "2_b",
                                    () => new DialogLine[]
                                    {
                                        ShortSilence,
                                        ScenarioExtensions.Shouts("prisoner", "HALFINGS!", "2_b_midgets", 2f, true, SoundType.Default),
                                        ImpSquints(true),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "Meat for brains fugly halfings with all those tubes and needles, ugh!", "2_b_fugly", 4f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "I've escaped the guards somehow...", "2_b_escaped", 3f, true, SoundType.Default),
                                        ShortSilence,
                                        ScenarioExtensions.Says("prisoner", "But I'm sure they are chasing me!", "2_b_chasing", 2f, true, SoundType.Default),
                                        ShortSilence,
                                        MoveTo(2)
                                    })
                            })
                        }),
                        ScenarioExtensions.ToPlayerLine("Let's start from the beginning.",
                        "1_y_go_b",
                        () => new DialogLine[]
                        {
                            ScenarioExtensions.Says("prisoner", "Right...", "1_y_go_b_right", 1f, true, SoundType.Default),
                            MoveTo(1)
                        }))
                    }),
                    ScenarioExtensions.ToPlayerLine("That's a weird one. Still I can't stand this squeaky voice. You'll die like the others.",
                    "1_kill",
                    () => new DialogLine[]
                    {
                        Execute((controller)=>{ Assets.Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.Exterminator, 1).AddAchievementParameterToAdd("MidgetPrisoner");}),
                        ScenarioExtensions.BecomesHostile("prisoner", false),
                        Knowledge(wrapper => { wrapper.Knowledge.DialogKnowledge.MidgetCaves.MidgetPrisonerStatus = global::Data.Knowledge.Dungeons.MidgetPrisonerState.Killed; })
                    })
                })
        );

        }
       
        /// <summary>
        /// Adds the imp's comment on how the prisoner encounter ended. The scenario has no
        /// unconditional lines, so if the status is neither Freed nor Killed, neither block runs
        /// and nothing is said.
        /// </summary>
        private static void AddMidgetPrisonerWeirdo(DialogRepository repo)
        {
            // Anonymous object, named as it stands, grouping two conditions over the same
            // MidgetPrisonerStatus. That status holds one value at a time, so at most one
            // condition is true. Freed comes from the spare branch of the prisoner dialog and
            // Killed from its kill branch.
            var isPrisonerKiled = new
            {
                MidgetPrisonerKilled = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.MidgetPrisonerStatus == global::Data.Knowledge.Dungeons.MidgetPrisonerState.Killed),
                MidgetPrisonerFreed = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.MidgetPrisonerStatus == global::Data.Knowledge.Dungeons.MidgetPrisonerState.Freed)
            };
            // The Freed block comes first and the Killed block second. Each block ends with
            // ForceEnd, so the lines of whichever block matches make up the whole scenario.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetPrisonerWeirdo,
                ScenarioExtensions.Then(isPrisonerKiled.MidgetPrisonerFreed, () => new DialogLine[]
                {
                    ScenarioExtensions.Says("imp", "What a weirdo.", "wairdo", 0.7f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "Are you sure it's okay to release him out in the wilds like that?", "release", 2.9f, true, SoundType.Default),
                    ForceEnd
                }),
                ScenarioExtensions.Then(isPrisonerKiled.MidgetPrisonerKilled, () => new DialogLine[]
                {
                    ScenarioExtensions.Says("imp", "No mercy, huh..?", "no_mercy", 1.2f, true, SoundType.Default),
                    ShortSilence,
                    ScenarioExtensions.Says("imp", "I mean, he didn't do anything bad to us, right?", "didnt_harm", 1.9f, true, SoundType.Default),
                    ForceEnd
                })
                );
        }

        /// <summary>
        /// Adds an imp remark about the jars, played only after the prisoner encounter has been
        /// settled, whether he was spared or killed.
        /// </summary>
        private static void AddMidgetPrisonerHowMany(DialogRepository repo)
        {
            // A single condition that is true for either Freed or Killed. Any other status value,
            // such as before the encounter has been settled, leaves the scenario with nothing to
            // play.
            var isPrisonerSeenOrKilled = new
            {
                MidgetPrisonerSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.MidgetPrisonerStatus == global::Data.Knowledge.Dungeons.MidgetPrisonerState.Freed ||
                Player.Knowledge.Dialogs.MidgetCaves.MidgetPrisonerStatus == global::Data.Knowledge.Dungeons.MidgetPrisonerState.Killed)
            };
            // DeactivatesPermanently on "cavesMidgetPrisonerHowMany" sits inside the conditional
            // block, before ForceEnd. So that id is deactivated only on the path where the
            // condition held and both lines were spoken. If the condition is false, the id is left
            // active.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetPrisonerHowMany,
            ScenarioExtensions.Then(isPrisonerSeenOrKilled.MidgetPrisonerSeen, () => new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Great, now I'm paranoid of those jars.", "paranoid", 2.5f, true, SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "What if there is something worse than halfings..? Ugh.", "worse", 1.8f, true, SoundType.Default),
                ScenarioExtensions.DeactivatesPermanently("cavesMidgetPrisonerHowMany"),
                ForceEnd
            }));
        }

        /// <summary>
        /// Registers a single unconditional imp remark about drinking in the lab.
        /// </summary>
        private static void AddCavesLabDrinking(DialogRepository repo)
        {
            // There is no condition, so the same remark plays each time the scenario is started.
            // ForceEnd after the silence closes it.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLabDrinking,
            ScenarioExtensions.Says("imp", "Someone's got a drinking problem, huh..?", "drinking_problem", 2.1f, true, SoundType.Default),
            ShortSilence,
            ForceEnd
            );
        }

        /// <summary>
        /// Registers two unconditional imp lines about the amount of food in the lab.
        /// </summary>
        private static void AddCavesLabRealHungry(DialogRepository repo)
        {
            // The two lines are separated by ShortSilence and closed by ForceEnd. Their order is
            // fixed, because there is no branch or choice here.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLabRealHungry,
            ScenarioExtensions.Says("imp", "Damn, that's a lot of food.", "lots_food", 1.8f, true, SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Says("imp", "Or somebody's been REAL hungry.", "real_hangy", 1.9f, true, SoundType.Default),
            ForceEnd
            );
        }

        /// <summary>
        /// Chooses between two imp reactions based on whether PlayerChoices contains
        /// BerserksOvercharged, a choice recorded outside these methods.
        /// </summary>
        private static void AddCavesLabBloodbathOh(DialogRepository repo)
        {
            // Anonymous object holding one condition, which checks the player's recorded choices
            // for BerserksOvercharged.
            var isBerserksOvercharged = new
            {
                BerserksOvercharged = Condition(() => PlayerChoices.Contain(Choice.BerserksOvercharged))
            };
            // The conditional block ends with ForceEnd, which stops the scenario there. When the
            // choice is present, the "Well, maybe you're right" lines after the block are not
            // reached. When it is absent, only those fallback lines play, and that path ends with
            // ShortSilence rather than ForceEnd.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLabBloodBathOh,
            ScenarioExtensions.Then(isBerserksOvercharged.BerserksOvercharged, () => new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Oh.", "oh", 1.4f, true, SoundType.Default),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...", "silence", 1.4f, true, SoundType.Default),
                ShortSilence,
                ForceEnd
            }),
            ScenarioExtensions.Says("imp", "Well, maybe you're right.", "mb_u_right", 1.2f, true, SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Says("imp", "It might be more useful somewhere else.", "useful_elsewhere", 2.2f, true, SoundType.Default),
            ShortSilence);
        }

        /// <summary>
        /// Registers an unconditional two-line imp joke about the kitchen's food handling.
        /// </summary>
        private static void AddCavesKitchenNightmare(DialogRepository repo)
        {
            // The lines play in a fixed order, each followed by ShortSilence, and ForceEnd closes
            // the scenario after the second.
            repo.AddStageDialogScenario(DialogScenarioId.CavesKitchenNightmare,
            ScenarioExtensions.Says("imp", "No labeled dates, meat cross-contamination...", "no_dates", 2.5f, true, SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Says("imp", "THIS is a real kitchen nightmare, heh", "kitchen_nightmare_ref", 2.8f, true, SoundType.Default),
            ShortSilence,
            ForceEnd
            );
        }

        /// <summary>
        /// Registers the imp's unconditional encouragement for the corridor.
        /// </summary>
        private static void AddCavesCorridorShowMe(DialogRepository repo)
        {
            // Two lines, each followed by ShortSilence and then ForceEnd. No knowledge, choice or
            // achievement is written here, so replaying the scenario changes no state.
            repo.AddStageDialogScenario(DialogScenarioId.CavesCorridorShowMe,
            ScenarioExtensions.Says("imp", "Well, here we go!", "here_we_go", 1.2f, true, SoundType.Default),
            ShortSilence,
            ScenarioExtensions.Says("imp", "Show me what you've got, bud!", "bring_it", 2.1f, true, SoundType.Default),
            ShortSilence,
            ForceEnd
            );
        }

    }
}
