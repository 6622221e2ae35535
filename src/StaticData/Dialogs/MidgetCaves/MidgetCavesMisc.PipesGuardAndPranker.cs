/*
 * Registers one-off stage dialog scenarios for the midget caves: three hearing pipes, the entrance
 * guard and a follow-up line about his backup, a welcome remark, the pranker pair and two remarks
 * about the stench. Each method takes the DialogRepository and adds one DialogLine array under a
 * DialogScenarioId. The arrays mix speech, silences, hero movement, camera and hostility steps.
 * Four of them open with a Condition over a player knowledge flag, whose Then branch ends in
 * ForceEnd before the default lines.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Repositories;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Adds the first pipe scenario: a muffled sound from hearingPipe1 and the imp dismissing
        /// it. Once SecurityHubSeen is set, the imp instead tests the pipe and only static comes
        /// back.
        /// </summary>
        private static void AddCavesPipes1(DialogRepository repo)
        {
            // The flag read sits inside a lambda, so it is read whenever Condition evaluates it,
            // not once when this method runs. Wrapping it in an anonymous object only names it for
            // the Then call below.
            var condition = new { SecurityHubSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.SecurityHubSeen) };
            
            // The gated branch is the first entry, and its lines close with ForceEnd, the same
            // shape used by the other two pipe scenarios.
            repo.AddStageDialogScenario(CavesPipes1, new DialogLine[]
            {
                condition.SecurityHubSeen.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.Says("imp", "Check-check?", "checking", .7f),
                    ShortSilence,
                    ScenarioExtensions.Says("hearingPipe1", "<wiggle a=0.3 f=8>*static noise*</wiggle>", "static_noise", 1.5f),
                    ForceEnd,
                }),
                ScenarioExtensions.Says("hearingPipe1", "<wiggle a=0.3 f=8>sh-h-pf-psh</wiggle>", "psh", .8f),
                SilenceFor(.2f),
                ScenarioExtensions.Says("imp", "Hey, you hear anything?", "hear_anything", .8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Probably just the wind.", "just_the_wind", 1.2f),
            });
        }

        /// <summary>
        /// Adds the middle pipe scenario, the only one here with a player choice. Two flags gate
        /// it, and both choice branches end by writing CavesPipes2Seen through Knowledge.
        /// </summary>
        private static void AddCavesPipes2(DialogRepository repo)
        {
            // A named tuple holds both conditions. The names safe and seen are only labels for the
            // two knowledge reads: SecurityHubSeen and CavesPipes2Seen.
            var condition = (
                    safe: Condition(() => Player.Knowledge.Dialogs.MidgetCaves.SecurityHubSeen),
                    seen: Condition(() => Player.Knowledge.Dialogs.MidgetCaves.CavesPipes2Seen));
            
            // safe is listed before seen, so when both flags are set the static-noise branch is
            // the first entry in the sequence. Each gated branch calls ReleaseHeroMovement before
            // its closing ForceEnd.
            repo.AddStageDialogScenario(CavesPipes2, new DialogLine[]
            {
                condition.safe.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>Yello-o?</wave>", "yello", .7f),
                    ShortSilence,
                    ReleaseHeroMovement,
                    ScenarioExtensions.Says("hearingPipe2", "<wiggle a=0.3 f=8>*static noise*</wiggle>", "static_noise", 1.5f),
                    ForceEnd,
                }),
                
                condition.seen.Then(() => new DialogLine[]
                {
                    ReleaseHeroMovement,
                    ScenarioExtensions.Says("imp", "So that's what they are for, huh.", "thats_why", 2f),
                    ShortSilence,
                    ScenarioExtensions.Says("hearingPipe2", "<wiggle a=0.3 f=8>sh-h-pf-psh</wiggle>", "psh", .8f),
                    ShortSilence,
                    ForceEnd,
                }),
                
                ScenarioExtensions.Says("imp", "What are these pipes for anyways..?", "tf_r_these", 1.7f),
                ShortSilence,

                ScenarioExtensions.SaysOneOf("player",
                    new [] 
                    {
                        ScenarioExtensions.ToPlayerLine("Yell in it.", "calm_yell", () => new DialogLine[]
                        {
                            ReleaseHeroMovement,
                            ShortSilence,
                            ScenarioExtensions.Says("hearingPipe2", "<shakeall a=0.15>Piss off,</shakeall> bro, we're trying to work here!", "piss_off", 1.9f),
                            ScenarioExtensions.Says("imp", "Huh. So that's what they are for.", "understood", 1.5f),
                            ShortSilence,
                            Knowledge(x => x.Knowledge.DialogKnowledge.MidgetCaves.CavesPipes2Seen = true),
                        }),
                        
                        ScenarioExtensions.ToPlayerLine("YELL IN IT.", "load_yell", () => new DialogLine[]
                        {
                            ReleaseHeroMovement,
                            ShortSilence,
                            ScenarioExtensions.Shouts("hearingPipe2", "Holy fuck!", "holy_fuck", .3f, true),
                            ShortSilence,
                            ScenarioExtensions.Says("hearingPipe2", "Bro, stop fucking around already!", "stahp", 2f),
                            ShortSilence,
                            ScenarioExtensions.Says("hearingPipe2", "You're supposed to stay alert, dumbass!", "u_a_hole", 1.5f),
                            ScenarioExtensions.Says("imp", "Huh. So that's what they are for.", "understood", 1.5f),
                            ShortSilence,
                            Knowledge(x => x.Knowledge.DialogKnowledge.MidgetCaves.CavesPipes2Seen = true),
                        }),
                    }),
            });
        }

        /// <summary>
        /// Adds the third pipe scenario, with the same shape as the first. It uses hearingPipe3, a
        /// different greeting when SecurityHubSeen is set, and a more insistent closing line from
        /// the imp on the default path.
        /// </summary>
        private static void AddCavesPipes3(DialogRepository repo)
        {
            // As in the first pipe scenario, the flag is read lazily through a lambda wrapped in
            // Condition.
            var condition = new { SecurityHubSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.SecurityHubSeen) };
            
            repo.AddStageDialogScenario(CavesPipes3, new DialogLine[]
            {
                condition.SecurityHubSeen.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>Hullo-o?</wave>", "hello", .7f),
                    ShortSilence,
                    ScenarioExtensions.Says("hearingPipe3", "<wiggle a=0.3 f=8>*static noise*</wiggle>", "static_noise", 1.5f),
                    ForceEnd,
                }),
                ScenarioExtensions.Says("hearingPipe3", "<wiggle a=0.3 f=8>sh-h-pf-psh</wiggle>", "psh", .8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "No, seriously, what's that noise..?", "fr_tf", 1.9f),
                ShortSilence,
            });
        }
        
        /// <summary>
        /// Adds the entrance guard scenario. On the first play the guard fails to call for backup,
        /// the EntranceGuardSeen flag is written, and the dodge tutorial text is activated and
        /// shown. Only after that does the guard turn hostile.
        /// </summary>
        private static void AddMidgetGuard(DialogRepository repo)
        {
            // This Condition reads EntranceGuardSeen through Player.Knowledge.Dialogs, while the
            // Knowledge step near the end of this array writes it through its own lambda
            // parameter.
            var condition = new { EntranceGuardSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.EntranceGuardSeen) };
            
            // The gated branch keeps only the hero's one-second step forward and the guard turning
            // hostile. The dialogue and the tutorial are left out on that path.
            repo.AddStageDialogScenario(MidgetGuard, new DialogLine[]
            {
                condition.EntranceGuardSeen.Then(() => new DialogLine[]
                {
                    HeroMovesForwardFor(1f),
                    ScenarioExtensions.BecomesHostile("midgetGuard", false),
                    ForceEnd,
                }),
                HeroMovesForwardFor(1f),
                ShortSilence,
                ScenarioExtensions.Turns("midgetGuard", ToPlayer),
                ScenarioExtensions.Says("midgetGuard", "Oh crap... intruders.", "oh_crap", 1.2f),
                ImpSquints(false),
                ShortSilence,
                ScenarioExtensions.Turns("midgetGuard", FromPlayer),
                ScenarioExtensions.Says("midgetGuard", "Hem-hem... <wave a=0.25 f=0.4>hello-o?..</wave>", "ahem", 1.1f),
                ScenarioExtensions.Says("imp", "What is he...", "tf_is_he", 1f),
                ShortSilence,
                ImpSquints(false),
                ScenarioExtensions.Says("midgetGuard", "I repeat.. <shakeall a=0.15>INTRUDERS!!!</shakeall>", "intruders", 1.5f),
                ShortSilence,
                ScenarioExtensions.Turns("midgetGuard", ToPlayer),
                ScenarioExtensions.Says("midgetGuard", "Just you wait!", "just_u_wait", 1.4f),
                ShortSilence,
                ScenarioExtensions.Says("midgetGuard", "My friends are almost here!", "almost_here", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I get a feeling he's trying to call for backup.", "he_tries_call", 2.5f),
                ShortSilence,
                ScenarioExtensions.Says("midgetGuard", "Fuck.", "fuck", .6f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "...and failing.", "he_fails", .9f),
                Knowledge(x => x.Dialogs.MidgetCaves.EntranceGuardSeen = true),
                ScenarioExtensions.Activates("DodgeTutorialText"),
                ScenarioExtensions.Appears("DodgeTutorialText", false),
                UnskippableSilenceFor(2f),
                ScenarioExtensions.BecomesHostile("midgetGuard", false),
            });
        }

        /// <summary>
        /// Adds a two-line imp remark with no condition or player input. It plays in full every
        /// time the scenario runs.
        /// </summary>
        private static void AddMidgetGuardBackup(DialogRepository repo)
        {
            repo.AddStageDialogScenario(MidgetGuardBackup, new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Do you think there's any backup at all?", "backup_real", 2.4f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Eh, probably just his imagination.", "nah", 1.9f)
            });
        }

        /// <summary>
        /// Adds a single imp line. It has no silences, conditions or side effects.
        /// </summary>
        private static void AddCavesWarmWelcome(DialogRepository repo)
        {
            repo.AddStageDialogScenario(CavesWarmWelcome, new DialogLine[]
            {
                ScenarioExtensions.Says("imp", "Awww, they threw us a welcome party! How thoughtful!", "welcome_party", 2.4f),
            });
        }

        /// <summary>
        /// Adds the pranker cutscene. The camera is focused on guardPranker before anyone speaks
        /// and is handed back with RestoreCamera just before both characters turn hostile.
        /// </summary>
        private static void AddMidgetPranker(DialogRepository repo)
        {
            // The animation state entered with 1 is left again with ExitsAnimationState after the
            // accomplice speaks. Only after that does guardPranker turn to prankAccomplice, play
            // an animation and speak. The hero then moves forward, both characters turn toward the
            // player, and prankAccomplice shouts.
            repo.AddStageDialogScenario(MidgetPranker, new DialogLine[]
            {
                ShortSilence,
                ScenarioExtensions.EntersAnimationState("guardPranker", 1),
                ScenarioExtensions.GetsCameraFocus("guardPranker"),
                Silence,
                ScenarioExtensions.Says("prankAccomplice", "...are you done yet?", "r_u_done", 1.7f),
                ShortSilence,
                ScenarioExtensions.ExitsAnimationState("guardPranker", -1),
                ScenarioExtensions.TurnsTo("guardPranker", "prankAccomplice"),
                ScenarioExtensions.Animates("guardPranker", 4, true),
                ScenarioExtensions.Says("guardPranker", "Imagine Narzik's dumb face, when he finds THIS on the training range!", "imagine_his_face", 2.8f),
                ShortSilence,
                HeroMovesForwardFor(2.1f),
                ShortSilence,
                ScenarioExtensions.Turns("guardPranker", ToPlayer),
                ImpSquints(false),
                ScenarioExtensions.Turns("prankAccomplice", ToPlayer),
                ShortSilence,
                ScenarioExtensions.Shouts("prankAccomplice", "SHIT! TOLD YOU WE SHOULD'VE STAYED AT THE OUTPOST!", "shit", 2f),
                RestoreCamera,
                ScenarioExtensions.BecomesHostile("guardPranker", false),
                ScenarioExtensions.BecomesHostile("prankAccomplice", false),
            });
        }
        
        /// <summary>
        /// Adds a three-line imp monologue that opens with a squint and runs unconditionally.
        /// </summary>
        private static void AddGreatAdventures(DialogRepository repo)
        {
            repo.AddStageDialogScenario(GreatAdventures, new DialogLine[]
            {
                ImpSquints(false),
                ScenarioExtensions.Says("imp", "'Great adventures', they said...", "great_adventures", 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "'Fun times', they said...", "fun_times", 1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "As if! It's shit and piss, <shakeall a=0.15>literally!</shakeall>", "literally_shit", 1.8f),
            });
        }

        /// <summary>
        /// Adds a short imp complaint about the room's smell. It begins with ImpOu, passed false as
        /// with the other imp reaction helpers in this file, then two lines separated by a short
        /// silence.
        /// </summary>
        private static void AddPrankerRoomStinks(DialogRepository repo)
        {
            // Like the other ungated scenarios here, this array has no ForceEnd and no knowledge
            // write, so playing it leaves no flag behind.
            repo.AddStageDialogScenario(PrankerRoomStinks, new DialogLine[]
            {
                ImpOu(false),
                ScenarioExtensions.Says("imp", "Bloody hell, this place reeks!", "reeks", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Worst place ever.", "worst_place", 1f),
            });
        }
    }
}
