/*
 * Registers a set of stage dialog scenarios for the caves area into a DialogRepository, one
 * private static method per scenario. Each method passes a DialogScenarioId and an ordered list of
 * dialog lines to AddStageDialogScenario. The lines mix speech, silences, camera focus, actor
 * turns, projectile throws, wiki entries and permanent deactivations. Two scenarios read a player
 * knowledge flag through a deferred Condition and later write that same flag with Knowledge, so a
 * revisit takes a shorter path ending in ForceEnd. The security point scenario writes a flag it
 * never reads and ends by turning guards hostile.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;

using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Builds the shooting range ambush in three parts: a guard branch, then the scene with the
        /// instructor and four trainees, then the flag write and cleanup. The fourth throw follows
        /// SilenceFor(.1f) instead of a ShortSilence.
        /// </summary>
        private static void AddShootingRange(DialogRepository repo)
        {
            // The lambda is captured, not invoked, so ShootingRangeSeen is read from
            // Player.Knowledge whenever the condition is evaluated, not once here at registration.
            // The anonymous object only gives the condition a readable name.
            var cond = new { ShootingRangeSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.ShootingRangeSeen) };
            // The Then branch is placed before every other line. It holds the same five actor
            // deactivations the main path ends with, followed by ForceEnd, so the speech only
            // plays while ShootingRangeSeen is still false; the flag is written near the end. Only
            // the main path also deactivates dialogZone.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetShootingRange,
                cond.ShootingRangeSeen.Then(() => new DialogLine[]
                {
                    ScenarioExtensions.DeactivatesPermanently("instructor"),
                    ScenarioExtensions.DeactivatesPermanently("trainee1"),
                    ScenarioExtensions.DeactivatesPermanently("trainee2"),
                    ScenarioExtensions.DeactivatesPermanently("trainee3"),
                    ScenarioExtensions.DeactivatesPermanently("trainee4"),
                    ForceEnd
                })
                , ScenarioExtensions.GetsCameraFocus("instructor"),
                ShortSilence,
                ScenarioExtensions.ThrowsProjectile("trainee1", 1),
                ShortSilence,
                ScenarioExtensions.ThrowsProjectile("trainee2", 1),
                ShortSilence,
                ScenarioExtensions.ThrowsProjectile("trainee3", 1),
                SilenceFor(.1f),
                ScenarioExtensions.ThrowsProjectile("trainee4", 1),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "Who the hell...", "tf_r_u", 1.3f),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "We've got drilling here, for fuck's sake!", "drilling_here", 1.9f),
                ShortSilence,
                ScenarioExtensions.Shouts("instructor", "Skedaddle outta the range, dumbass!", "skeddadle", 1.7f),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "Can't see shit... damn, it's too far!", "cant_see_shit", 2.5f),
                ShortSilence,
                ScenarioExtensions.Says("trainee2", "*I've said, it's too far...*", "told_you", 2),
                ShortSilence,
                ScenarioExtensions.Turns("instructor", FromPlayer),
                ScenarioExtensions.Says("instructor", "Cry me a river, bitchbaby!", "piss_off", 1.4f),
                ScenarioExtensions.Turns("instructor", ToPlayer),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "Hold on... That's not one of our berserks...", "waaaaait", 2.4f),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "Oh, fuck! INTRUDER!!!", "intruder", 0.8f),
                ShortSilence,
                ScenarioExtensions.Says("instructor", "Time to test your accuracy, boys!", "showtime", 1.4f),
                ShortSilence,
                ScenarioExtensions.Shouts("instructor", "READY! AIM! FIRE!", "fire_in_the_hole", 1.5f),
                ShortSilence,
                Knowledge(x => x.Dialogs.MidgetCaves.ShootingRangeSeen = true),
                ShortSilence,
                RestoreCamera,
                Silence,
                ScenarioExtensions.DeactivatesPermanently("instructor"),
                ScenarioExtensions.DeactivatesPermanently("trainee1"),
                ScenarioExtensions.DeactivatesPermanently("trainee2"),
                ScenarioExtensions.DeactivatesPermanently("trainee3"),
                ScenarioExtensions.DeactivatesPermanently("trainee4"),
                ScenarioExtensions.DeactivatesPermanently("dialogZone"));
        }

        /// <summary>
        /// Two imp lines, each followed by a ShortSilence, including a trailing one after the last
        /// line. No condition or knowledge write is attached.
        /// </summary>
        private static void AddEveryTimeItCantGetWorse(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.EveryTimeItCantGetWorse,
                ScenarioExtensions.Says("imp", "Every time I think it can't get any worse...", "every_time", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "It certainly does.", "goes_worse", .6f),
                ShortSilence);

        }

        /// <summary>
        /// Single imp line with no silence after it and no condition or knowledge write.
        /// </summary>
        private static void AddCavesStopThrowingShit(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesStopThrowingShit,
                ScenarioExtensions.Says("imp", "For Dice's sake, stop throwing shit at us!", "stop_ffs", 2.4f));
        }

        /// <summary>
        /// The opening reaction plays on every visit, while the sword introduction plays only until
        /// SwordSeen is set.
        /// </summary>
        private static void AddShootingRangeEnd(DialogRepository repo)
        {
            // Same deferred-condition holder as the shooting range, here reading SwordSeen.
            var cond = new { SwordSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.SwordSeen) };
            // Worked case: on a first visit SwordSeen is false, so the lines run through the
            // camera focus, the Wound wiki entry and RestoreCamera, then set SwordSeen. On a later
            // visit, ImpDisagrees and the two exhausted lines play, then the Then branch holding
            // only ForceEnd comes before "Hey, look at that!". The flag write is the last entry,
            // so it follows every earlier line in the list.
            repo.AddStageDialogScenario(DialogScenarioId.ShootingRangeEnd,
                ImpDisagrees(),
                ScenarioExtensions.Says("imp", "Damn, that was rough!", "dats_rough", 1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Dunno about you, but I'm exhausted!", "im_exhausted", 1.5f),
                cond.SwordSeen.Then(() => new DialogLine[] { ForceEnd }),
                ScenarioExtensions.Says("imp", "Hey, look at that!", "look", 1.8f),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Holy Dice! Now we’re talkin’!", "intro_1", 1.8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Here I can channel your greed into the experience.", "wound_reality", 2.3f),
                ShortSilence,
                Wiki(CodeBase.Gameplay.Wiki.WikiId.Wound),
                ShortSilence,
                ScenarioExtensions.Says("imp", "And send you places we’ve already been. Wanna check?", "nah", 2.3f),
                ShortSilence,
                RestoreCamera,
                Knowledge(x => x.Dialogs.MidgetCaves.SwordSeen = true));
        }

        /// <summary>
        /// Two imp lines with one ShortSilence between them and none after the last.
        /// </summary>
        private static void AddBloodyForepost(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.BloodyForepost,
                ScenarioExtensions.Says("imp", "What's wrong with these caves..?", "damn_caves", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Looks like it's a bloody forepost!", "forepost", 1.2f));
        }

        /// <summary>
        /// The ImpOu reaction opens the scenario, ahead of both lines.
        /// </summary>
        private static void AddWhySoManyJars(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.WhySoManyJars,
                ImpOu(), 
                ScenarioExtensions.Says("imp", "Why so many jars?", "whats_w_the_jars", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I'm genuinely curious now.", "curious", 1.6f));
        }

        /// <summary>
        /// Same shape as WhySoManyJars: ImpOu, a line, a ShortSilence, then a closing line.
        /// </summary>
        private static void AddCavesBlacksmithWoah(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesBlacksmithWoah,
                ImpOu(),
                ScenarioExtensions.Says("imp", "So, this is where the Brotherhood's most skilled blacksmiths work?", "blacksmith_joke", 2),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Such a hellhole.", "huh", 1.6f));
        }

        /// <summary>
        /// ImpSquints comes before the two lines. The first line's text contains escaped quotes,
        /// which C# keeps as literal quote characters in the string.
        /// </summary>
        private static void AddCavesBhArmor(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesBhArmor,
                ImpSquints(), 
                ScenarioExtensions.Says("imp", "That shorty said something about \"small orders for the Brotherhood\".", "odd", 0.7f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "So that's where they get their armor done? Smartasses.", "BH_armor", 1.6f));
        }

        /// <summary>
        /// Single imp line, with no reaction, silence or condition.
        /// </summary>
        private static void AddCavesHelmet(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesHelmet,
                ScenarioExtensions.Says("imp", "Isn't that your Uncle's Lighting Helmet?.. I swear it looks the same.", "helmet", 2.5f));
        }

        /// <summary>
        /// Two reactions are woven into the speech: ImpSquints before the first line, and
        /// ImpDisagrees after the ShortSilence, just before the second line.
        /// </summary>
        private static void AddCavesWorkshopParts(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesWorkshopParts,
                ImpSquints(),
                ScenarioExtensions.Says("imp", "Spare parts, partially disassembled relics...", "tf_this", 2.7f),
                ShortSilence,
                ImpDisagrees(),
                ScenarioExtensions.Says("imp", "And Brotherhood sigils.", "me_no_like", 2.3f));
        }

        /// <summary>
        /// Four imp lines opened by ImpInteracts, with a ShortSilence between each pair and none
        /// after the last.
        /// </summary>
        private static void AddCavesWorkshopArtifacts(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesWorkshopArtifacts,
                ImpInteracts(),
                ScenarioExtensions.Says("imp", "These artifacts...", "artifacts", 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I don't sense even an ounce of magic in them.", "no_magic", 2.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "But there should've been at least traces of magic left in them.", "no_magic_2", 2.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "They're empty. And by empty I mean fake.", "fake", 2.3f));
        }

        /// <summary>
        /// ImpSquints, one line and a trailing ShortSilence, with nothing guarding against a
        /// replay.
        /// </summary>
        private static void AddCavesHelmetStaring(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesHelmetStaring,
                ImpSquints(),
                ScenarioExtensions.Says("imp", "And what are you staring at?", "unsettled", 1.2f),
                ShortSilence);
        }

        /// <summary>
        /// ImpSquints, then two lines split by a single ShortSilence.
        /// </summary>
        private static void AddCavesAtLastSomeReward(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesAtLastSomeReward,
                ImpSquints(),
                ScenarioExtensions.Says("imp", "Goodness gracious!", "thank_god", .9f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Finally, a reward!", "reward", 1.2f));
        }

        /// <summary>
        /// Same shape as CavesHelmetStaring: a reaction, one line, then a trailing silence.
        /// </summary>
        private static void AddCavesLakeSkeleton(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeSkeleton,
                ImpSquints(), 
                ScenarioExtensions.Says("imp", "Let's not end up like these guys here, yeah?", "not_like_this", 1.5f),
                ShortSilence);
        }

        /// <summary>
        /// Checkpoint scene that ends in a fight. The guards chat, the hero moves forward, the imp
        /// speaks and the guards react. A Blackout then covers swapping two guards for ground
        /// versions before all three guards turn hostile.
        /// </summary>
        private static void AddControlPoint(DialogRepository repo)
        {
            // UnskippableShortSilence precedes the turns and the camera focus. After Blackout,
            // controlGuard1, controlGuard3 and reception_front are deactivated, and the two
            // _ground counterparts appear. Two ShortSilences pass before BecomesHostile.
            // controlGuard2 is never deactivated and turns hostile in place. SecurityHubSeen is
            // written but read nowhere here, so no branch skips this scene. One line carries
            // inline wave tags inside its text string.
            repo.AddStageDialogScenario(DialogScenarioId.MidgetSecurityPoint,
                UnskippableShortSilence, 
                ScenarioExtensions.TurnsTo("controlGuard1", "controlGuard3"),
                ScenarioExtensions.TurnsTo("controlGuard2", "controlGuard1"),
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),

                ShortSilence,
                ScenarioExtensions.Says("controlGuard2", "Bro, best workplace in this hellhole!", "best_workplace", 1.9f),
                ShortSilence,
                ScenarioExtensions.Says("controlGuard3", "Fuck yeah, bro! Peace and quiet, finally!", "peace", 2),
                ShortSilence,
                ScenarioExtensions.Says("controlGuard1", "How 'bout some drinks, bro?", "drinks", 1.4f),
                ShortSilence,
                ScenarioExtensions.Says("controlGuard3", "Read my mind there, bro!", "hell_yeah", 1.2f),
                ShortSilence,
                ScenarioExtensions.Turns("controlGuard2", ToPlayer),
                ScenarioExtensions.GetsCameraFocus("cameraFocus2"),
                HeroMovesForwardFor(1.6f),
                ShortSilence,
                ImpSquints(),
                ScenarioExtensions.Says("imp", "Wazzup, fellow 'bros'?", "fellow_kids", 1.9f),
                ScenarioExtensions.Turns("controlGuard3", ToPlayer),
                ShortSilence,
                ScenarioExtensions.Turns("controlGuard1", ToPlayer),
                ScenarioExtensions.Says("controlGuard3", "<wave a=0.25 f=0.4>...Fuuuuuck.</wave>", "fuuuuuuuuu", 1f),
                ShortSilence,
                ScenarioExtensions.Says("controlGuard1", "Intruder! But... how?!", "but_how", 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("controlGuard2", "Impossible, the Entry Guard Chain System is impenetrable!", "impossibru", 2.5f),
                ImpSquints(),
                ShortSilence,
                RestoreCamera,
                ShortSilence,
                Blackout,
                Knowledge(x => x.Knowledge.DialogKnowledge.MidgetCaves.SecurityHubSeen = true),
                ScenarioExtensions.DeactivatesPermanently("controlGuard1"),
                ScenarioExtensions.DeactivatesPermanently("controlGuard3"),
                ScenarioExtensions.DeactivatesPermanently("reception_front"),

                ScenarioExtensions.Appears("controlGuard1_ground", false),
                ScenarioExtensions.Appears("controlGuard3_ground", false),
                ShortSilence,
                ShortSilence,
                ScenarioExtensions.BecomesHostile("controlGuard1_ground", false),
                ScenarioExtensions.BecomesHostile("controlGuard3_ground", false),
                ScenarioExtensions.BecomesHostile("controlGuard2", false)
            );
        }

        /// <summary>
        /// Follow-up for the defeated checkpoint. ImpDisagrees sits between the first line and its
        /// ShortSilence, not before the speech.
        /// </summary>
        private static void AddMidgetSecurityPointDefeated(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.MidgetSecurityPointDefeated,
                ScenarioExtensions.Says("imp", "An impenetrable Entry Guard Security Chain...", "loosers_1", 2.6f),
                ImpDisagrees(),
                ShortSilence,
                ScenarioExtensions.Says("imp", "That's just plain sad.", "loosers_2", 1.9f),
                ShortSilence);
        }
        
        /// <summary>
        /// Registers the Deflect wiki entry with Wiki, then opens that same page with
        /// OpenWikiOnPage, in that order, between the spoken line's ShortSilence and a final one.
        /// </summary>
        private static void AddDeflectWiki(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.DeflectWiki,
                ScenarioExtensions.Says("imp", "Hey, you know you can not only block with your shield but also deflect, right?", "deflect_reminder", 2.5f),
                ShortSilence,
                Wiki(CodeBase.Gameplay.Wiki.WikiId.Deflect),
                OpenWikiOnPage(CodeBase.Gameplay.Wiki.WikiId.Deflect),
                ShortSilence);
        }
    }
}
