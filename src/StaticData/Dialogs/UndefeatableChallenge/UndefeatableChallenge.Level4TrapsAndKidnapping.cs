/*
 * Registers the level-4 stage dialog scenarios of the undefeatable challenge with a
 * DialogRepository, one private static method per scenario id. Each method passes
 * AddStageDialogScenario an ordered list of steps, such as movement, animation, speech, silences,
 * camera, audio, object activation, knowledge and quest updates, and the steps are listed in the
 * order they are meant to play. The bet scene and its respawn counterpart share one piece of
 * state, the BetDialogSeen knowledge flag. The bet scene tests the flag at its start and sets it
 * partway through, while the respawn scene tests the opposite value. Player choices are given as
 * nested step arrays returned by lambdas, one array per selectable line.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;
using View.Components;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using SoundType = Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech.SoundType;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// Bet scene for the second traps: the imp bets Mandrik that the hero will win, the flag is
        /// recorded, and the player answers with one of three lines before the enemies turn
        /// hostile.
        /// </summary>
        private static void AddChallenge4LvlSecondTraps(DialogRepository repo)
        {
            // The check is passed to Condition as a lambda rather than as a bool, so the flag can
            // be read later than registration; the anonymous object only gives the condition a
            // name for the step below.
            var d = new { BetDialogSeen = Condition(() => Player.Knowledge.Dialogs.UndefeatableChallenge.BetDialogSeen) };
            
            // The leading conditional step yields only ForceEnd when the flag is set, so once the
            // bet has been seen a later trigger skips the whole talk. The knowledge step sits
            // before the player's choice, so the flag is set whichever line is picked. All three
            // branches end the same way, with berserk and thrower becoming hostile and then
            // ForceEnd. They differ only in the imp's reply, and the harsh line also adds
            // ImpSquints.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlSecondTraps,
                d.BetDialogSeen.Then(() => new[] { ForceEnd }),
                
                HeroMovesTo(1),
                "mandrik".Animates(1),
                SilenceFor(1f),
                "imp".Says("Hey, this is a nice change as well!", "woah", 1.9f),
                ShortSilence,
                "imp".Says("Wanna bet my Hero will beat them?", "bet", 2.5f),
                "mandrik".GetsCameraFocus(),
                ShortSilence,
                "mandrik".Says("Deal!", "bet_accepted", 1.2f),
                RestoreCamera,
                ShortSilence,
                
                Knowledge(x => x.Knowledge.DialogKnowledge.UndefeatableChallenge.BetDialogSeen = true), 
                
                "player".SaysOneOf(
                    "Hey, I'm betting myself I'll do it first try!".ToPlayerLine("accept", ()=> new[]
                    {
                        ShortSilence,
                        "imp".Says("Hell yeah, bud! Keep it up!", "accept", 1.6f),
                        "berserk".BecomesHostile(),
                        "thrower".BecomesHostile(),
                        ForceEnd
                    }),
                    "I can speak for myself, you know.".ToPlayerLine("reject", ()=> new[]
                    {
                        ShortSilence,
                        "imp".Says("Don't be a party pooper.", "reject", 1.5f),
                        "berserk".BecomesHostile(),
                        "thrower".BecomesHostile(),
                        ForceEnd
                    }),
                    "You two are fucking pricks.".ToPlayerLine("harsh_reject", ()=> new[]
                    {
                        ShortSilence,
                        ImpSquints(),
                        "imp".Says("Pfft, you're just a scaredy cat.", "harsh_reject_1", 1.5f),
                        "berserk".BecomesHostile(),
                        "thrower".BecomesHostile(),
                        ForceEnd
                    })
                )
            );
        }

        /// <summary>
        /// Respawn counterpart to the bet scene: it stops at once while the bet has not been seen,
        /// and otherwise activates the object named pack.
        /// </summary>
        private static void AddChallenge4LvlSecondTrapsOnRespawn(DialogRepository repo)
        {
            // Same flag as the bet scene, negated, so the two scenarios branch on opposite values
            // of it.
            var d = new { BetDialogNotSeen = Condition(() => !Player.Knowledge.Dialogs.UndefeatableChallenge.BetDialogSeen) };
            
            // With the flag false the scenario reduces to ForceEnd; with it true, its only other
            // step activates pack, so a respawn before the bet leaves pack untouched.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlSecondTrapsOnRespawn,
                d.BetDialogNotSeen.Then(() => new[] { ForceEnd }),
                "pack".Activates()
            );
        }
        
        /// <summary>
        /// Plays after the second traps are solved and has no condition, unlike the two scenarios
        /// above.
        /// </summary>
        private static void AddChallenge4LvlSecondTrapsSolved(DialogRepository repo)
        {
            // The camera goes to the imp, then to Mandrik, then is restored. Mandrik's chuckle
            // uses SoundType.Laugh with shake and fade markup, and the last step removes him with
            // DeactivatesPermanently once the camera is back.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlSecondTrapsSolved,
                "mandrik".Animates(1),
                HeroMovesTo(1),
                "imp".GetsCameraFocus(),
                ShortSilence,
                "imp".Says("See?! Told you he'd beat it!", "see", 1.9f),
                ShortSilence,
                "imp".Says("...Eventually.", "good_influence", 2.1f),
                "mandrik".GetsCameraFocus(),
                ShortSilence,
                "mandrik".Says("<shake a=0.1><fade>*chuckles*</fade></shake>", "right", 1.5f, true, SoundType.Laugh),
                "mandrik".Animates(4, true),
                RestoreCamera,
                "mandrik".DeactivatesPermanently()
            );
        }
        
        /// <summary>
        /// Imp-only monologue of four lines separated by short silences, with no condition, camera
        /// move or state change.
        /// </summary>
        private static void AddChallenge4LvlPreparations(DialogRepository repo)
        {
            // The last line wraps its text in shakeall markup with amplitude 0.05, smaller than
            // the 0.3 wiggle used later for the survivor's shouts.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlPreparations,
                "imp".Says("Must admit.", "must_admit", 1.2f),
                ShortSilence,
                "imp".Says("This Mandrik guy learns quick.", "quick_learner", 1.6f),
                ShortSilence,
                "imp".Says("So next trial might be...", "next_boss", 1.5f),
                ShortSilence,
                "imp".Says("<shakeall a=0.05>Finally worth our while!</shakeall>", "amazing", 1.7f)
            );
        }
        
        /// <summary>
        /// Mandrik's kidnapping after the level-4 traps. The player choice uses SaysOneOfWithLoop
        /// with number 1, and its reject branch opens a second loop numbered 2. In that second loop
        /// the accept_2 and reject_2 lines end with MoveTo(1) instead of ForceEnd, and the 1
        /// matches the first loop's number. Three branches close the scenario (accept, skip and
        /// skip_2), and each sets QuestId.UnclesTask to QuestStepId.ChaseKidnappedMandrik right
        /// before ForceEnd, so any change to that quest step has to be made in all three.
        /// </summary>
        private static void AddChallenge4LvlMandrikKidnapping(DialogRepository repo)
        {
            // The talk before the arena lock is spaced with ShortSilence; from the floor breaks
            // on, the pauses use UnskippableSilenceFor. Worked timing: the four small breaks are
            // followed by pauses of 0.7, 1, 1.2 and 0.5 seconds, 3.4 seconds in all under the soft
            // earthquake shake. The shake stops just before mainFloorBreak5 and its 3-second
            // pause. Mandrik and the survivor each leave through
            // ActivatesComponent<SelfDeactivate>, followed by unskippable waits of 2.2 and 2
            // seconds. survCustomAudio is called with a clip name each time: survivor_appear
            // twice, plus two laugh clips.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge4LvlMandrikKidnapping,
                
                "mandrik".Animates(1),
                "mandrik".Says("Um... this one is not quite done yet.", "mumbles_2", 1.2f, true, SoundType.Custom2),
                ShortSilence,
                "mandrik".Says("Don't look at me like that!", "mumbles_3", 1.4f, true, SoundType.Custom2),
                ShortSilence,
                "mandrik".Says("No one's ever got this far!", "mumbles_4", 1.5f, true, SoundType.Custom2),
                ShortSilence,
                "imp".Says("...", "silent", 0.8f),
                ShortSilence,
                "mandrik".Says("Supposed to be a real dragon...", "mumbles_5", 1.9f, true, SoundType.Custom1),
                ShortSilence,
                "imp".Says("Oh. That'd be neat!", "would_be_neat", 1.5f),
                ShortSilence,
                "mandrik".Says("...But until it arrives I was working on a model of one.", "paper_dragon", 2.8f, true, SoundType.Custom1),
                ShortSilence,
                "imp".Says("And... considering last traps were outstanding...", "conjure_2", 2.2f),
                ShortSilence,
                "imp".Says("How about we combine efforts on the last challenge as well?", "conjure_3", 2.8f),
                ShortSilence,
                "mandrik".Says("That would be my honor.", "conjure_4", 1.8f, true, SoundType.Custom1),
                ShortSilence,
                
                "arenaGate".Locks(ItemPrototypeId.UnexistingKey),
                "cameraFocus".GetsCameraFocus(),
                Silence,
                CameraStartsConstantShaking(ConstantShakingPreset.EarthquakeSoft),
                "shakeArenaAudio".PlaysAudio(),
                SilenceFor(1f),
                
                "mandrik".Shouts("This isn't a part of the Challenge!", "screams_1", 2.8f, false, SoundType.Fear),
                "floorBreak1".Activates(),
                "floorBreak1".PlaysAudio(),
                UnskippableSilenceFor(0.7f),
                "floorBreak2".Activates(),
                "floorBreak2".PlaysAudio(),
                UnskippableSilenceFor(1f),
                "floorBreak3".Activates(),
                "floorBreak3".PlaysAudio(),
                UnskippableSilenceFor(1.2f),
                "floorBreak4".Activates(),
                "floorBreak4".PlaysAudio(),
                UnskippableSilenceFor(0.5f),
                
                CameraStopsShaking,
                "mainFloorBreak5".Activates(),
                "mainFloorBreak5".PlaysAudio(),
                UnskippableSilenceFor(3f),
                
                "survivor".Animates(1),
                "survivor".Appears(false),
                "survCustomAudio".PlaysAudio("survivor_appear"),
                UnskippableSilenceFor(2f),
                "survivor".Shouts("<wiggle a=0.3>AT LAST!</wiggle>", "at_last_1", 1.6f),
                ShortSilence,
                "survivor".Says("<wiggle a=0.3>MY REVENGE WILL BE FULFILLED!</wiggle>", "at_last_2", 2.1f),
                ShortSilence,
                "survCustomAudio".PlaysAudio("voice_survivorLaugh_rnd02"),
                "survivor".Animates(3, true),
                
                "kidnapAudio".PlaysAudio(),
                "mandrik".Animates(8),
                "imp".Says("Bring him back, you tentacle bastard!", "screams_3", 1.5f, false),
                "mandrik".ActivatesComponent<SelfDeactivate>(),
                UnskippableSilenceFor(2.2f),
                
                "survCustomAudio".PlaysAudio("voice_survivorLaugh_rnd01"),
                "survivor".Animates(3, true),
                "survivor".Shouts("<wiggle a=0.3>HIS SKELETON WILL LIE IN THE CHAMBER FOREVER!</wiggle>", "at_last_3", 2.5f, false),
                ShortSilence,
                "survivor".Animates(2),
                "survivor".EntersAnimationState(1),
                "survCustomAudio".PlaysAudio("survivor_appear"),
                "survivor".ActivatesComponent<SelfDeactivate>(),
                UnskippableSilenceFor(2f),
                ShortSilence,

                "imp".Says("Listen, bud, I know you're probably pissed at Mandrik...", "reasons_1", 2.2f),
                ShortSilence,
                "imp".Says("...and me.", "reasons_2", 1.1f),
                "imp".Says("But!", "reasons_3", 1.5f),
                ShortSilence,
                "imp".Says("We have an unfinished business with him.", "reasons_4", 1.5f),
                
                "player".SaysOneOfWithLoop(1, ()=> new[]
                {
                    "Okay-okay, I get it, let's go save him already.".ToPlayerLine("accept", ()=> new[]
                    {
                        ShortSilence,
                        "imp".Says("That... was oddly easier than I thought.", "accept_1", 2.1f),
                        SetQuestStep(QuestId.UnclesTask, QuestStepId.ChaseKidnappedMandrik),
                        ForceEnd
                    }),
                    "No way. You really expect me to help you after everything you two have put me through?".ToPlayerLine("reject", ()=> new[]
                    {
                        ShortSilence,
                        "imp".Says("But you've seem to enjoy it!", "reject", 1.5f),
                        "player".SaysOneOfWithLoop(2, ()=> new[]
                        {
                            "Well, that would be a stretch, but, I did have <i>some</i> fun.".ToPlayerLine("accept_2", ()=> new[]
                            {
                                "imp".Says("I'm truly glad you've admitted it.", "2_accept_1", 1.7f),
                                ShortSilence,
                                MoveTo(1)
                            }),
                            "Not. One. Bit.".ToPlayerLine("reject_2", ()=> new[]
                            {
                                "imp".Says("Okay. Okay!", "2_rejects_1", 1.2f),
                                ShortSilence,
                                "imp".Says("Without him we'll rot in here till we find an exit!", "2_rejects_3", 3.2f),
                                ShortSilence,
                                "imp".Says("And! Didn't you notice I was gaining his trust?", "2_rejects_4", 1.6f),
                                ShortSilence,
                                "imp".Says("It was my plan all along!", "2_rejects_5", 1.6f),
                                MoveTo(1)
                            }),
                            "Just shut up and let's go.".ToPlayerLine("skip_2", ()=> new[]
                            {
                                SetQuestStep(QuestId.UnclesTask, QuestStepId.ChaseKidnappedMandrik),
                                ForceEnd
                            })
                        })
                    }),
                    "You two are insufferable jerks. But I don't really have a choice, do I?".ToPlayerLine("skip", ()=> new[]
                    {
                        ShortSilence,
                        ImpSquints(),
                        "imp".Says("No. No, you do not.", "skip_1", 1.5f),
                        SetQuestStep(QuestId.UnclesTask, QuestStepId.ChaseKidnappedMandrik),
                        ForceEnd
                    })
                })
            );
        }
    }
}
