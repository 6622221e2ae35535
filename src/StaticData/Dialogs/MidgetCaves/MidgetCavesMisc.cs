/*
 * Registers the cave area's stage dialog scenarios into a DialogRepository. Each private static
 * builder passes one DialogScenarioId and an ordered sequence of DialogLine steps to
 * AddStageDialogScenario, and the steps run in the order they are listed. Steps include speech
 * with voice keys and durations, silences, camera moves, animations, object activation, quest and
 * knowledge updates, and saves. Some scenarios branch with Then on conditions read from player
 * knowledge or choices, and a ForceEnd inside a branch stops the rest of the sequence.
 */
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using System.Linq;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
 
namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Entry point that registers every scenario of this class into repo, one builder call per
        /// scenario. The builders are private, so a new scenario needs both its builder and a call
        /// here, or it is never registered.
        /// </summary>
        public static void AddTo(DialogRepository repo)
        {
            AddCompereInCaveEntrance(repo);
            AddGraffitiThisShort(repo);
            AddSkeletonVibeCheck(repo);
            AddHowBigAreThisCaves(repo);
            AddCavesLookyLooky(repo);
            AddDeliveryPassageDoor(repo);
            AddMidgetPrisonerDialog(repo);
            AddMidgetPrisonerWeirdo(repo);
            AddMidgetPrisonerHowMany(repo);
            AddMidgetShadow(repo);
            AddEnsurePartPicked(repo);
            AddBossFightOnRespawn(repo);
            AddAfterMorzokDied(repo);
            AddFleeingMidgetsOnEscape(repo);
            AddBerserkKillsGuards(repo);
            AddMidgetGuard(repo);
            AddMidgetGuardBackup(repo);
            AddCavesWarmWelcome(repo);
            AddDeflectWiki(repo);
            AddMidgetPranker(repo);
            AddGreatAdventures(repo);
            AddPrankerRoomStinks(repo);
            AddControlPoint(repo);
            AddMidgetSecurityPointDefeated(repo);
            AddCavesPipes1(repo);
            AddCavesPipes2(repo);
            AddCavesPipes3(repo);
            AddShootingRange(repo);
            AddEveryTimeItCantGetWorse(repo);
            AddCavesStopThrowingShit(repo);
            AddShootingRangeEnd(repo);
            AddBloodyForepost(repo);
            AddWhySoManyJars(repo);
            AddCavesBlacksmithWoah(repo);
            AddCavesBhArmor(repo);
            AddCavesHelmet(repo);
            AddCavesWorkshopParts(repo);
            AddCavesWorkshopArtifacts(repo);
            AddCavesHelmetStaring(repo);
            AddCavesAtLastSomeReward(repo);
            AddCavesLakeSkeleton(repo);
            AddPartLooters(repo);
            AddLabStabilizationTestsDialog(repo);
            AddDoctorsPlan(repo);
            AddCavesLabDrinking(repo);
            AddCavesLabRealHungry(repo);
            AddCavesLabBloodbathOh(repo);
            AddCavesKitchenNightmare(repo);
            AddCavesCorridorShowMe(repo);
            AddCavesCorridorWhereIsEveryone(repo);
            AddCavesCorridorAlmost(repo);
            AddSearchingBerserk(repo);
            AddKitchenPoisoning(repo);
            AddTechnocauldron(repo);
            AddToughPotDestroy(repo);
            AddOpenSesame(repo);
            AddCavesLakeBerserker(repo);
            AddCavesLakeSupportBeams(repo);
            AddCavesLakeHandJoke(repo);
            AddCavesLakeOverview(repo);
            AddCavesLakePlaceCheckpoint(repo);
            AddCavesLakeImpSongs(repo);
            AddHandJanitor(repo);
            AddBloodBathSurvivor(repo);
            AddCavesSwordIntro(repo);
        }

        /// <summary>
        /// The camera moves to the cameraFocus object, and a quarter-second pause lets it settle
        /// before the midgetShadow sprite animation starts. The two short silences after that give
        /// the animation time to play before the camera is restored. ImpOu is called with waitFor
        /// false, so the imp's reaction does not hold up the spoken line. The dialog zone is
        /// switched off permanently at the end, so the scene plays only once.
        /// </summary>
        private static void AddMidgetShadow(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.MidgetShadow,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                SilenceFor(0.25f),
                ScenarioExtensions.AnimatesSprites("midgetShadow", 0),
                ShortSilence,
                ShortSilence,
                RestoreCamera,
                ShortSilence,
                ImpOu(waitFor: false),
                ScenarioExtensions.Says("imp", "Woah! Did you see that?!", "did_you_see", seconds: 1.5f),
                ShortSilence,
                ScenarioExtensions.DeactivatesPermanently("dialogZone"));

        /// <summary>
        /// The opening forward step and the unskippable silence run before any speech. The cape is
        /// received and equipped during the compere's silent "..." line, so it appears on the
        /// player before "take this" is spoken. The quest step moves to FindAcrobats before the
        /// imp's reply. Blackout comes before the compere is deactivated, so the removal happens
        /// off screen. ProgressSaves is the last step, so by the time it runs the quest step and
        /// both permanent deactivations have already been applied.
        /// </summary>
        private static void AddCompereInCaveEntrance(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.CompereInCaveEntrance,
                HeroMovesForwardFor(0.05f),
                UnskippableSilence,
                Silence,
                ScenarioExtensions.Says("compere", "Yes, this is definitely it...", "definitely_the_place", seconds: 1.8f),
                ShortSilence,
                ScenarioExtensions.Turns("compere", FromPlayer),
                ScenarioExtensions.Says("compere", "No skeletons before though.", "no_skeles", seconds: 2.2f),
                ShortSilence,
                ScenarioExtensions.Turns("compere", ToPlayer),
                ImpSquints(),
                ScenarioExtensions.Says("imp", "Love what they've done with the place, heh.", "love_aesthetics", seconds: 1.9f),
                ShortSilence,
                ImpHandshakes(),
                ScenarioExtensions.Says("imp", "We'll take it from here.", "ty", seconds: 1.4f),
                ShortSilence,
                ScenarioExtensions.Says("compere", "One more thing...", "1_more_thing", seconds: 1.1f),
                ShortSilence,
                ScenarioExtensions.Says("compere", "...", "silence", 1.2f, false),
                ScenarioExtensions.ReceivesAndEquips("player", ItemPrototypeId.DisapearanceCape),
                ShortSilence,
                ScenarioExtensions.Says("compere", "My boss asked to give you this.", "take_this", seconds: 1.2f),
                ShortSilence,
                ScenarioExtensions.Says("compere", "Couldn't afford a license for this second one anyway...", "license_joke_1", seconds: 1.8f),
                ShortSilence,
                ScenarioExtensions.Says("compere", "Uh, I mean, we couldn't afford to leave a Hero without a reward!", "license_joke_2", seconds: 1.9f),
                ShortSilence,
                ScenarioExtensions.Says("compere", "...I think I'll go now.", "byeee", seconds: 1.1f),
                ShortSilence,
                SetQuestStep(QuestId.UnclesTask, QuestStepId.FindAcrobats),
                ScenarioExtensions.Says("imp", "Thanks?", "lol", seconds: 0.9f),
                Blackout,
                ScenarioExtensions.DeactivatesPermanently("compere"),
                ShortSilence,
                Wiki(WikiId.Dodge),
                ScenarioExtensions.DeactivatesPermanently("dialogZone"),
                ProgressSaves);

        /// <summary>
        /// Two imp lines with a short pause between them, and no zone deactivation, so nothing here
        /// stops the scenario from being triggered again.
        /// </summary>
        private static void AddGraffitiThisShort(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.GraffitiThisShort,
                ScenarioExtensions.Says("imp", "Huh, I'd say I fit the requirements.", "requirements", seconds: 2.1f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "You? Not so much.", "you_no_fit", seconds: 1.2f));

        /// <summary>
        /// A single imp remark followed by a trailing short silence.
        /// </summary>
        private static void AddSkeletonVibeCheck(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.SkeletonVibeCheck,
                ScenarioExtensions.Says("imp", "I guess this guy didn't pass the vibe check either.", "vibe_check", seconds: 2.1f),
                ShortSilence);

        /// <summary>
        /// Plays only on the first visit to the sword. If SwordSeen is already true, the first step
        /// ends the scenario. Otherwise the three lines play and the final step sets SwordSeen, so
        /// the next trigger ends at once.
        /// </summary>
        private static void AddCavesSwordIntro(DialogRepository repo)
        {
            // An anonymous object is used only to give the condition a name for the Then call
            // below.
            var cond = new
            {
                SwordSeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.SwordSeen)
            };

            repo.AddStageDialogScenario(DialogScenarioId.CavesSwordIntro,
                ScenarioExtensions.Then(cond.SwordSeen, () => new DialogLine[] { ForceEnd }),
                ScenarioExtensions.Says("imp", "Holy Dice! Now we’re talkin’!", "intro_1", seconds: 1.8f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "Here I can channel your greed into the experience.", "wound_reality", seconds: 2.3f),
                ShortSilence,
                ScenarioExtensions.Says("imp", "And send you places we’ve already been. Wanna check?", "nah", seconds: 2.3f),
                ShortSilence,
                Knowledge(x => x.Dialogs.MidgetCaves.SwordSeen = true));
        }

        /// <summary>
        /// The ItemResolve wiki entry is shown right after the imp's line, with no pause between
        /// them.
        /// </summary>
        private static void AddHowBigAreThisCaves(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.HowBigAreThisCaves,
                ScenarioExtensions.Says("imp", "How big are these damn caves?", "how_big", seconds: 1.9f),
                Wiki(WikiId.ItemResolve));

        /// <summary>
        /// A single imp line with no follow-up steps.
        /// </summary>
        private static void AddCavesLookyLooky(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.CavesLookyLooky,
                ScenarioExtensions.Says("imp", "Looky-looky, what do we have here?", "looky-looky", seconds: 1.9f));

        /// <summary>
        /// The berserk turns toward the guard before the camera moves in, so the attack is framed.
        /// Its roar and the guard's shout are passed false for the flag that Says leaves at its
        /// default, and the roar uses the Anger sound type. Animation 1 plays, then the guard
        /// shouts, then animation 4 plays before the guard dies. After the camera is restored, the
        /// berserk turns to the player and becomes hostile. The enter zone is deactivated last.
        /// </summary>
        private static void AddBerserkKillsGuards(DialogRepository repo) =>
            repo.AddStageDialogScenario(DialogScenarioId.BerserkKillsGuards,
                ScenarioExtensions.TurnsTo("berserk", "guard"),
                ShortSilence,
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ShortSilence,
                ScenarioExtensions.Shouts("berserk", "HHRRAAARH!!!", "roar", 2f, false, Speech.SoundType.Anger),
                ScenarioExtensions.Animates("berserk", 1),
                ScenarioExtensions.Shouts("guard", "WHAT THE FUCK?!!", "wtf", 1.5f, false),
                ScenarioExtensions.Animates("berserk", 4),
                ScenarioExtensions.Dies("guard"),
                ShortSilence,
                RestoreCamera,
                ShortSilence,
                ImpAgrees(),
                ScenarioExtensions.Says("imp", "Say, another tiny complication, right?!", "tiny_comlication", seconds: 3f),
                ShortSilence,
                ScenarioExtensions.Turns("berserk", ToPlayer),
                ShortSilence,
                ScenarioExtensions.BecomesHostile("berserk", false),
                DeactivateDialogEnterZone);

        /// <summary>
        /// Restores the boss-room state when the player respawns. If the machine arrangement was
        /// never seen, the scenario ends at once and changes nothing. Otherwise it permanently
        /// removes both machine dialog zones, the actors and the movement block. It then activates
        /// the broken machine that matches the tainted choice. Finally it either ends, if the boss
        /// is already defeated, or activates the boss spawn.
        /// </summary>
        private static void AddBossFightOnRespawn(DialogRepository repo)
        {
            // MachinePartWasTainted and MachinePartWasNotTainted test the same choice with
            // opposite results, so exactly one broken-machine object is activated on every pass
            // that gets past the first check.
            var cond = new
            {
                BossDefeated = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.BossDefeated),
                MachinePartWasTainted = Condition(() => PlayerChoices.Contain(Choice.MachinePartWasTainted)),
                MachinePartWasNotTainted = Condition(() => !PlayerChoices.Contain(Choice.MachinePartWasTainted)),
                MachineArrangementNotSeen = Condition(() => !PlayerChoices.Contain(Choice.MachineArrangementSeen))
            };

            // Worked case: arrangement seen, part tainted, boss not defeated. The first branch is
            // skipped, the four deactivations run, and machineCorruptedBroken is activated while
            // machineNormalBroken is not. The defeated branch is skipped, so bossSpawn is
            // activated. If the boss had been defeated, that branch would remove dialogZone and
            // bossSpawn and end the scenario before the final Activates step.
            repo.AddStageDialogScenario(DialogScenarioId.BossFightOnRespawn,
                ScenarioExtensions.Then(cond.MachineArrangementNotSeen, () => new DialogLine[] { ForceEnd }),
                ScenarioExtensions.DeactivatesPermanently("normalMachineDialogZone"),
                ScenarioExtensions.DeactivatesPermanently("corruptedMachineDialogZone"),
                ScenarioExtensions.DeactivatesPermanently("allActors"),
                ScenarioExtensions.DeactivatesPermanently("movementBlock"),
                ScenarioExtensions.Then(cond.MachinePartWasTainted, () => new DialogLine[] { ScenarioExtensions.Activates("machineCorruptedBroken") }),
                ScenarioExtensions.Then(cond.MachinePartWasNotTainted, () => new DialogLine[] { ScenarioExtensions.Activates("machineNormalBroken") }),
                ScenarioExtensions.Then(cond.BossDefeated, () => new DialogLine[]
                {
                    ScenarioExtensions.DeactivatesPermanently("dialogZone"),
                    ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
                    ForceEnd
                }),
                ScenarioExtensions.Activates("bossSpawn"));
        }
    }
}
