/*
 * Builds the fishermen village dialog scenarios for the tormentress raven cutscene, the short imp
 * remarks at the shooting range and town hall, the witch hunter boss intro and the boss respawn
 * check. Each method passes a DialogScenarioId and an ordered list of steps to
 * repo.AddStageDialogScenario, using ScenarioExtensions helpers and DialogRepository statics such
 * as ShortSilence and Blackout. The intro and respawn scenarios share state through player
 * knowledge: the intro adds Choice.WitchHunterIntroSeen, and the respawn scenario ends early while
 * that choice is absent. The respawn scenario also reads the WitchHunterDefeated dialog flag to
 * choose between removing and enabling the boss spawn.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Bosses.FishermenTown.Tormentress;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;
using Gameplay.Bosses.FishermenTown.WitchhunterStorgz;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.FishermenVillage
{
    public partial class FishermenVillage
    {
        /// <summary>
        /// The tormentress is set to opacity 0 first and back to 1 only after the apprentice has
        /// moved and a 1.5 second silence has passed, so she appears once the camera is on the
        /// focus point. The shot and the apprentice's dying lines use UnskippableSilenceFor rather
        /// than SilenceFor, so those pauses are unskippable. The scene closes with Blackout, then
        /// both actors are deactivated permanently, and RestoreCamera comes only after that, so the
        /// camera returns from "cameraFocus" once both are gone. The imp's closing line plays after
        /// the camera is restored.
        /// </summary>
        private static void AddFisherTownTormentressShootsRaven(DialogRepository repo) =>
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownTormentressShootsRaven,
                ScenarioExtensions.ChangesOpacity("tormentress", 0, 0.05f, false),

                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.Moves("apprentice", new UnityEngine.Vector3(-2, 0), 2, 0, LeanTweenType.easeInCubic, false),
                SilenceFor(1.5f),
                ScenarioExtensions.ChangesOpacity("tormentress", 1, 0.05f, false),
                ScenarioExtensions.Animates("tormentress", 3, false),
                SilenceFor(1f),
                ShortSilence,
                ScenarioExtensions.Shouts("tormentress", "<shakeall a=0.15>YOU STOLE MY HEART!</shakeall>", "1_stolen_heart", 1.8f),
                ShortSilence,
                ScenarioExtensions.Says("tormentress", "And thought I won't come back for you, <shakeall a=0.15>luv?</shakeall>", "2_come_back", 2.4f),
                ShortSilence,
                ScenarioExtensions.Says("tormentress", "Carnival tricks <shakeall a=0.15>can't fool me</shakeall>, I'd know you from a <shakeall a=0.15>hundred</shakeall> feathered vermins!", "3_recognize", 2.8f),
                ShortSilence,
                ScenarioExtensions.Says("tormentress", "In life and in death, <shakeall a=0.15>REMEMBER?!</shakeall>", "4_life_and_death", 1.8f, false),
                SilenceFor(1f),

                ScenarioExtensions.Executes("tormentress", tormentress => tormentress.GetComponent<ShootDialogBehaviour>().Shoot()),
                UnskippableSilenceFor(0.2f),

                ScenarioExtensions.Shouts("apprentice_raven", "<shakeall a=0.15>WAIT! SORRY!</shakeall>", "1_wait", 1.3f, false),
                UnskippableSilenceFor(1f),
                ScenarioExtensions.EntersAnimationState("apprentice", 1),
                UnskippableSilenceFor(2.5f),
                ScenarioExtensions.Says("tormentress", "Now <shakeall a=0.15>I</shakeall> kill <shakeall a=0.15>YOU</shakeall>! See? It's only fair <shakeall a=0.15>in turns</shakeall>!", "5_kill", 2.1f),
                SilenceFor(1f),
                ScenarioExtensions.Animates("apprentice", 4),
                ScenarioExtensions.Says("apprentice_human", "You.. will.. I.. de..", "1_you_will", 1.6f),
                ShortSilence,
                ScenarioExtensions.Animates("apprentice", 4),
                ScenarioExtensions.Says("apprentice_human", "I deserve.. that... and more", "2_deserve", 1.6f, false),
                SilenceFor(1.6f),
                ScenarioExtensions.Animates("apprentice", 4),
                SilenceFor(2.5f),
                ShortSilence,
                ScenarioExtensions.Says("apprentice_human", "But not this time.. my last chance... to make it right", "3_last_chance", 2f, false),
                SilenceFor(2.2f),
                ScenarioExtensions.ExitsAnimationState("apprentice", 1),
                UnskippableSilenceFor(1.2f),
                ScenarioExtensions.Animates("tormentress", 4),
                UnskippableSilenceFor(1.2f),
                ScenarioExtensions.Turns("apprentice", FromPlayer),
                ScenarioExtensions.Moves("apprentice", new UnityEngine.Vector3(4, -0.5f), 3, 0.3f, LeanTweenType.linear, false),
                ShortSilence,
                SilenceFor(2.5f),
                ScenarioExtensions.Shouts("tormentress", "<shakeall a=0.15>HA! CAN'T HIDE FROM ME NOW, YOU SLIME!</shakeall>", "6_cant_hide", 2.1f),
                ShortSilence,
                Blackout,
                ScenarioExtensions.DeactivatesPermanently("tormentress"),
                ScenarioExtensions.DeactivatesPermanently("apprentice"),
                UnskippableSilenceFor(1.5f),
                RestoreCamera,
                ShortSilence,
                ScenarioExtensions.Says("imp", "...talk about true love, right?", "1_true_love", 1.6f),
                ShortSilence
            );

        /// <summary>
        /// Registers a single imp line under the shooting range id, with no silence before or after
        /// it.
        /// </summary>
        private static void AddFisherTownShootingRange(DialogRepository repo) =>
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownShootingRange,
                ScenarioExtensions.Says("imp", "Not this again!", "joke_1", 1.5f));

        /// <summary>
        /// Two imp lines separated by ShortSilence; the second line uses an &lt;i&gt; tag, while
        /// the other scenarios use shakeall tags.
        /// </summary>
        private static void AddFisherTownHallEntrance(DialogRepository repo) =>
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownHallEntrance,
                ScenarioExtensions.Says("imp", "This... was... phew. You think that's all of them?", "1_tired", 1.5f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "I mean, <i>those</i> guys are definitely now all over the place!", "2_joke", 1.7f));

        /// <summary>
        /// Registers a single imp line, with no trailing silence, under the town hall survivors id.
        /// </summary>
        private static void AddFisherTownHallImpSurvivors(DialogRepository repo) =>
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownHallImpSurvivors,
                ScenarioExtensions.Says("imp", "To be fair i was expecting to see at least a couple of survivors...", "1_no_survivors", 1.7f)
            );

        /// <summary>
        /// Intro that runs before the first witch hunter fight; it is what makes the fight start
        /// and what records that the intro was seen.
        /// </summary>
        private static void AddWitchHunterBossIntro(DialogRepository repo)
        {
            // The quest step moves UnclesTask to DefeatStorgz2 before the player's choice, so both
            // answers leave the quest in the same state. In SaysOneOf, each ToPlayerLine holds its
            // follow-up lines in a lambda, so the reply array is built only for the picked line;
            // both branches end in ShortSilence and then go on to the shared "Let's make it
            // short." line. Knowledge uses AddUnique, so replaying the intro doesn't add
            // Choice.WitchHunterIntroSeen twice. BecomesHostile comes after that choice is
            // recorded, and ProgressSavesWithoutPosition is the last step.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownWitchHunterBossIntro,
                HeroMovesTo(1, true),
                ShortSilence,
                ScenarioExtensions.Says("imp", "What an unpleasant surprise.", "intro_1", 1.7f),
                ShortSilence,
                ScenarioExtensions.Executes("witchHunter", x => x.GetComponent<WitchhunterBehaviour>().ShowSword()),
                ScenarioExtensions.Says("witchHunter", "This time no ravens will save you.", "intro_1", 2.5f),
                ShortSilence,
                ScenarioExtensions.Activates("uncle"),
                ScenarioExtensions.Shouts("uncle", "Let me out and I will show that punk whose sword's longer!", "shout_01", 3.2f),
                ShortSilence,
                SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatStorgz2),
                ScenarioExtensions.SaysOneOf(
                    "player",
                    ScenarioExtensions.ToPlayerLine("Uncle!", "1_feeling", () => new DialogLine[]
                    {
                        ScenarioExtensions.Says("imp", "Hang in there, old bag!", "1_feeling_reply_1", 1.7f),
                        ShortSilence
                    }),
                    ScenarioExtensions.ToPlayerLine("Don't go anywhere, Uncle, I've got this.", "1_sass", () => new DialogLine[]
                    {
                        ScenarioExtensions.Says("uncle", "Imp, you were supposed to teach him how to be a hero, not your shitty jokes!", "1_sass_reply_1", 3),
                        ShortSilence,
                        ScenarioExtensions.Says("imp", "One doesn't go without the other!", "1_sass_reply_1", 1.7f),
                        ShortSilence
                    })
                ),
                ScenarioExtensions.Says("witchHunter", "Let's make it short.", "intro_2", 2.1f),
                ShortSilence,
                ScenarioExtensions.Shouts("uncle", "Go kick his ass, boy!", "shout_02", 1.2f),
                ShortSilence,
                Knowledge(x => x.Choices.FishermanTown.AddUnique(Choice.WitchHunterIntroSeen)),                
                ScenarioExtensions.BecomesHostile("witchHunter"),
                ProgressSavesWithoutPosition
            );
        }

        /// <summary>
        /// Scenario that decides the boss spawn state when the player respawns, based on whether
        /// the intro was seen and whether the witch hunter is defeated.
        /// </summary>
        private static void AddWitchHunterBossFightOnRespawn(DialogRepository repo)
        {
            // Each Condition wraps a lambda, so the checks read player state when they are
            // evaluated, not when the method runs. bossDefeated and bossNotDefeated read the same
            // flag with opposite sign. introNotSeen reads PlayerChoices, where the intro's
            // Knowledge step adds WitchHunterIntroSeen.
            var (bossDefeated, bossNotDefeated, introNotSeen) = (
                Condition(() => Player.Knowledge.Dialogs.FishermenTown.WitchHunterDefeated),
                Condition(() => !Player.Knowledge.Dialogs.FishermenTown.WitchHunterDefeated),
                Condition(() => !PlayerChoices.Contain(Choice.WitchHunterIntroSeen))
            );

            // The checks run in this order. If the intro hasn't been seen, ForceEnd comes before
            // anything is changed. If the boss is defeated, "bossSpawn" is deactivated permanently
            // before ForceEnd. Otherwise "witchHunterStartDialogZone" is deactivated permanently
            // and, with the boss not defeated, "bossSpawn" is activated. For example, with the
            // intro seen and the boss alive, the first two checks fail, the start zone is removed
            // and the spawn is enabled.
            repo.AddStageDialogScenario(
                DialogScenarioId.FisherTownWitchHunterBossFightOnRespawn,
                introNotSeen.Then(() => new[]
                {
                    ForceEnd
                }),
                bossDefeated.Then(() => new[]
                {
                    ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
                    ForceEnd
                }),

                ScenarioExtensions.DeactivatesPermanently("witchHunterStartDialogZone"),                
                bossNotDefeated.Then(() => new[]
                {
                    ScenarioExtensions.Activates("bossSpawn")
                })
            );
        }
    }
}
