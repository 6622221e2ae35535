/*
 * Registers three staged dialog scenarios for the fishermen village on a DialogRepository. Each
 * private static method passes a scenario id and an ordered list of steps to
 * AddStageDialogScenario. The steps are lines spoken by named actors, silences, camera and
 * blackout effects, actor activation changes, and player choices built with SaysOneOf, where each
 * option carries a lambda that produces its follow-up steps. The trader scenario also gates two
 * alternative branches on a knowledge flag read from DialogRepository.Player, and it writes that
 * flag inside its first branch, so which branch runs depends on earlier visits. None of the
 * methods is called from within this file, and each takes the repository to fill as its only
 * argument.
 */
using System;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using DialogLine = Gameplay.Dialogs.StageDialogs.DialogLine;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// Builds the apprentice scene in two parts: a scripted opening with no player input, then
        /// a top-level player choice with two options. The first option adds exposition and leads
        /// to a nested choice with two more options. The second option goes straight to the
        /// apprentice's answer. Each of the three leaf branches closes with the same tail:
        /// BlackoutFor(1f), permanent deactivation of apprentice and fisherman, then ForceEnd.
        /// Changing that ending means editing all three copies. In the first option's array, a
        /// further ForceEnd follows the nested SaysOneOf, after both nested options have already
        /// placed their own ForceEnd.
        /// </summary>
        private static void AddFisherTownIApprenticeSavesFisherman(DialogRepository repo)
        {
            // Order matters in the opening. The corpse actor is deactivated and the fisherman
            // actor activated directly after BlackoutFor(1f), so the swap between the two actors
            // falls inside the blackout step. The camera is focused on the "cameraFocus" target
            // before HeroMovesTo(1) and is only restored after the fisherman's thanks, so the
            // whole healing exchange runs under that focus. The imp's aside and the player choice
            // come after the restore. Line keys repeat across speakers here, for example "intro_1"
            // for apprentice, corpse and fisherman, so a key is distinct only together with its
            // speaker.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownApprenticeSavesFisherman,
                
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                DialogRepository.ShortSilence,
                
                DialogRepository.HeroMovesTo(1),
                
                ScenarioExtensions.Says("apprentice",
                    "Hold on, hold on! The pain will go away soon!", 
                    "intro_1", 
                    2.1f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("corpse",
                    "<shakeall a=0.3>Hnnnn!</shakeall>", 
                    "intro_1", 
                    0.9f),
                DialogRepository.ShortSilence,
                
                DialogRepository.BlackoutFor(1f),
                
                ScenarioExtensions.DeactivatesPermanently("corpse"),
                ScenarioExtensions.Activates("fisherman"),
                
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("apprentice",
                    "There you go. You'll be okay now.", 
                    "intro_2", 
                    1.7f,
                    false),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("fisherman",
                    "<shakeall a=0.2>Th...  Thank you...</shakeall>", 
                    "intro_1", 
                    1.5f),
                DialogRepository.ShortSilence,
                
                DialogRepository.RestoreCamera,
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("imp", 
                    "*Hey, I think this might be our guy.*", 
                    "psst_1", 
                    2.1f),
            
                ScenarioExtensions.SaysOneOf("player",
                    ScenarioExtensions.ToPlayerLine("Hey, you! Are you the Miller's student?", "1.1_y",
                        () => new[]
                        {
                            ScenarioExtensions.Says("apprentice",
                                "W-who are you?! And you know the Miller?", 
                                "1.1_y_expo_1", 
                                1.8f),
                            DialogRepository.ShortSilence,
                                
                            ScenarioExtensions.Says("imp",
                                "Well, we're from him, he said you've stolen it and looking for the last part.", 
                                "1.1_y_expo_1", 
                                1.7f),
                            DialogRepository.ShortSilence,
                                
                            ScenarioExtensions.Says("apprentice",
                                "So you're after the Solution too? Brotherhood is also out here to get it.", 
                                "1.1_y_expo_2", 
                                2.8f),
                            DialogRepository.ShortSilence,
                                
                            ScenarioExtensions.Says("apprentice",
                                "You don't understand! First Hero wants to sacrifice the whole world just to refine every artifact he has!", 
                                "1.1_y_expo_3", 
                                3.2f),
                                
                            ScenarioExtensions.SaysOneOf("player", 
                                ScenarioExtensions.ToPlayerLine("Give it willingly or you won't like what's coming for you.", "1.2_confl",
                                    () => new[]
                                    {
                                        ScenarioExtensions.Says("apprentice",
                                            "I'll.. give it to you, but right now I have something yet to fix.", 
                                            "1.2_confl_f_u_1", 
                                            1.8f),
                                        DialogRepository.ShortSilence,
                            
                                        ScenarioExtensions.Says("apprentice",
                                            "Meet me at the town hall.", 
                                            "1.2_confl_f_u_2", 
                                            1.8f),
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("apprentice",
                                            "It had to work but it didn't... The Loving Heart <i>had</i> to be the last part...", 
                                            "1.2_confl_f_u_3", 
                                            2.5f),
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("imp",
                                            "Great speechcraft skills, pal.", 
                                            "1.2_confl_sarcasm_1", 
                                            1.8f),

                                        DialogRepository.ShortSilence,
                                        
                                        DialogRepository.BlackoutFor(1f),
                                        
                                        ScenarioExtensions.DeactivatesPermanently("apprentice"),
                                        ScenarioExtensions.DeactivatesPermanently("fisherman"),
                                        
                                        DialogRepository.ForceEnd
                                    }),
                                ScenarioExtensions.ToPlayerLine("I need the Solution to stop the First Hero.", "1.1_skip",
                                    () => new[]
                                    {
                                        ScenarioExtensions.Says("apprentice",
                                            "Meet me at the town hall, I'll give it to you, but right now I have something yet to fix.", 
                                            "1.1_skip_no_1", 
                                            2.1f),
                                        DialogRepository.ShortSilence,
                            
                                        ScenarioExtensions.Says("apprentice",
                                            "...I took my beloved's heart, for she would've died nonetheless if First Hero turned the Arcanum!", 
                                            "1.1_skip_no_2", 
                                            2.9f),
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("apprentice",
                                            "I don't understand! The calculations clearly showed the last part is the Loving Heart!", 
                                            "1.1_skip_no_3", 
                                            3.2f),
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("apprentice",
                                            "But all that's happening is my fault...", 
                                            "1.1_skip_no_4", 
                                            2.9f),
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("apprentice",
                                            "Fat chance, but if you see a still beating heart, please, bring it to me.", 
                                            "1.1_skip_no_5", 
                                            2.7f),
                                        
                                        DialogRepository.ShortSilence,
                                        
                                        ScenarioExtensions.Says("imp",
                                            "Great. Now we have to deal with a girlfriend murdering maniac with a saviour complex.", 
                                            "1.1_skip_guide_1", 
                                            2.1f),
                                        
                                        DialogRepository.BlackoutFor(1f),
                                        
                                        ScenarioExtensions.DeactivatesPermanently("apprentice"),
                                        ScenarioExtensions.DeactivatesPermanently("fisherman"),
                                        
                                        DialogRepository.ForceEnd
                                    })),

                            DialogRepository.ForceEnd
                        }),
                    
                    ScenarioExtensions.ToPlayerLine("I'm from the Miller. I need the Solution to stop the First Hero.", "1.2_skip",
                        () => new[]
                        {
                            ScenarioExtensions.Says("apprentice",
                                "I'll.. give it to you, but right now I have something yet to fix.", 
                                "1.2_skip_no_1", 
                                2.5f),
                            DialogRepository.ShortSilence,
                            
                            ScenarioExtensions.Says("apprentice",
                                "Meet me at the town hall.", 
                                "1.2_skip_no_2", 
                                1.2f),
                            DialogRepository.ShortSilence,
                            
                            ScenarioExtensions.Says("apprentice",
                                "Fat chance, but if you see a still beating heart, bring it to me.", 
                                "1.2_skip_no_3", 
                                2.8f),
                            DialogRepository.ShortSilence,
                                
                            ScenarioExtensions.Says("apprentice",
                                "It had to work but it didn't... The Loving Heart <i>had</i> to be the last part...", 
                                "1.2_skip_no_4", 
                                2.5f),
                            DialogRepository.ShortSilence,
                                        
                            ScenarioExtensions.Says("imp",
                                "Great speechcraft skills, pal.", 
                                "1.2_skip_guide_1", 
                                1.1f),
                                        
                            DialogRepository.BlackoutFor(1f),
                                        
                            ScenarioExtensions.DeactivatesPermanently("apprentice"),
                            ScenarioExtensions.DeactivatesPermanently("fisherman"),
                                        
                            DialogRepository.ForceEnd
                        }
                    )
                )
            );
        }

        /// <summary>
        /// Builds a short exchange between two zombie actors and the imp that ends in a three-way
        /// player choice. The lore and kill options run identical steps: ShortSilence,
        /// ProgressSaves, ForceEnd. The skip option differs only by leaving out ProgressSaves.
        /// Within this scenario, therefore, the three choices are told apart only by whether
        /// ProgressSaves runs.
        /// </summary>
        private static void AddFisherTown2ZombieChill(DialogRepository repo)
        {
            // Five scripted lines alternate with ShortSilence before the choice, and the keys
            // again reuse "intro_1" and "interrupted_1" across different speakers. Unlike the
            // apprentice scenario, there is no camera focus, blackout or activation step here, so
            // neither zombie actor is activated or deactivated by any of the three options. The
            // option keys "lore", "kill" and "skip" are passed as the second argument to
            // ToPlayerLine, after the displayed text.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTown2ZombiesChill,
                
                ScenarioExtensions.Says("zombie1",
                    "...and she had just HUMONGOUS...", 
                    "intro_1", 
                    1.9f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("zombie2",
                    "I 'member! Oh, remember her sister with even BIGGER...", 
                    "intro_1", 
                    1.9f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("imp",
                    "Hey, aren't you two supposed to be... I dunno, hostile?", 
                    "intro_1", 
                    2.8f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("zombie2",
                    "Nah, we've just found each other after suffering a very terrible, horrible, no good, very bad death.", 
                    "interrupted_1", 
                    3.1f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("zombie1",
                    "Yeah, no thanks, I've had enough fightin' for the day!", 
                    "interrupted_1", 
                    2.1f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.SaysOneOf("player",
                    ScenarioExtensions.ToPlayerLine("Dive deep intro their story.", "lore",
                        () => new []
                        {
                            DialogRepository.ShortSilence,
                            DialogRepository.ProgressSaves,
                            DialogRepository.ForceEnd
                        }),
                        ScenarioExtensions.ToPlayerLine("Nope, I'm purging this place. (Kill)", "kill",
                            () => new []
                            {
                                DialogRepository.ShortSilence,
                                DialogRepository.ProgressSaves,
                                DialogRepository.ForceEnd
                            }),
                        ScenarioExtensions.ToPlayerLine("I don't have time for this. (Leave them be)", "skip",
                            () => new []
                            {
                                DialogRepository.ShortSilence,
                                DialogRepository.ForceEnd
                            })
                    )
            );
        }
        
        /// <summary>
        /// Builds the trader scenario from two Then branches driven by one knowledge flag,
        /// FisherTownTraderIntroSeen. The tuple holds two predicates made by
        /// DialogRepository.Condition: one tests the flag against false, the other against true.
        /// For a plain bool flag, exactly one of them holds at any moment. Each predicate wraps a
        /// lambda, so the flag is read from DialogRepository.Player when that lambda runs, not when
        /// this method builds the scenario.
        /// </summary>
        private static void AddFisherTownTrader(DialogRepository repo)
        {
            (Func<bool> IntroNotSeen, Func<bool> IntroSeen) introCondition = (
                DialogRepository.Condition(
                    () => DialogRepository.Player.Knowledge.Dialogs.FishermenTown.FisherTownTraderIntroSeen == false),
                DialogRepository.Condition(
                    () => DialogRepository.Player.Knowledge.Dialogs.FishermenTown.FisherTownTraderIntroSeen == true));
            
            // The branches are listed first-visit first, and the first branch flips the flag that
            // the second branch tests. In the first branch, the trader speaks two lines and then
            // offers three options. The yes and lore options both end with StartTrade followed by
            // ForceEnd; the no option ends with ForceEnd alone. The second branch opens with a
            // greeting and two options built with the ToPlayerLine overload that takes an extra
            // true argument. Its arrays end without ForceEnd: the trade option finishes on
            // StartTrade, and the decline option finishes on the trader's parting line.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownTrader,
                
                ScenarioExtensions.Then(introCondition.IntroNotSeen, () => new[]
                {
                    DialogRepository.Knowledge(x =>
                    {
                        // Setting the flag is the first step of this branch, ahead of every line
                        // and choice, so it comes before whichever of the three options is picked,
                        // including the one that ends without a trade. Afterwards, IntroNotSeen
                        // evaluates to false and IntroSeen to true, which moves later visits to
                        // the second branch.
                        x.Dialogs.FishermenTown.FisherTownTraderIntroSeen = true;
                    }),
                    
                    DialogRepository.ShortSilence,
                    
                    ScenarioExtensions.Says("trader", "Grumps wasn't exaggeratin'!", "intro_1", 1.2f),
                    ScenarioExtensions.Says("trader", "Oi, you again? Buying anything?", "i_buying_anything", 1.9f),
                    
                    ScenarioExtensions.SaysOneOf("player",
                        ScenarioExtensions.ToPlayerLine("Uh, sure. What do you have?", "1_y",
                            () => new[]
                            {
                                ScenarioExtensions.Says("trader", "Take yer look.", "1_y_store", 0.8f),
                                
                                DialogRepository.StartTrade,
                                DialogRepository.ForceEnd
                            }),
                        ScenarioExtensions.ToPlayerLine("What's wrong with this place?", "1_lore",
                            () => new[]
                            {
                                ScenarioExtensions.Says("trader", "Crazy shitshow.", "1_l_expo_1", 1.8f),
                                
                                DialogRepository.StartTrade,
                                DialogRepository.ForceEnd
                            }),
                        ScenarioExtensions.ToPlayerLine("No, just passing by.", "1_no",
                            () => new[]
                            {
                                ScenarioExtensions.Says("trader", "Then pass elsewhere, would ye?.", "1_f_off", 1.2f),
                                
                                DialogRepository.ForceEnd
                            }))
                }),
                
                ScenarioExtensions.Then(introCondition.IntroSeen, () => new[]
                {
                    ScenarioExtensions.Says("trader", "Fancy anything, while I'm still here?", "2_intro", 2.5f),
                    
                    ScenarioExtensions.SaysOneOf("player",
                        ScenarioExtensions.ToPlayerLine("What's in stock?", "2_lets_trade", true,
                            () => new[]
                            {
                                ScenarioExtensions.Says("trader", "See for yerself...", "2_trader_response_y", 1f),
                                
                                DialogRepository.StartTrade,
                            }),
                        ScenarioExtensions.ToPlayerLine("Nah, not now.", "2_lets_not_trade", true,
                            () => new[]
                            {
                                DialogRepository.ShortSilence,
                                ScenarioExtensions.Says("trader", 
                                    "I won't be here all day, you know.", 
                                    "trader_response_bye",
                                     1.9f),
                            })
                    )
                }));

        }
    }
}
