/*
 * Registers four stage dialog scenarios for the caves after the boss fight, each by passing an
 * ordered list of dialog lines to the repository's AddStageDialogScenario under its own
 * DialogScenarioId. Branching uses conditions built from lambdas over the player's knowledge,
 * recorded choices or inventory, joined with Then so that a nested line array belongs to one case.
 * Player choice lists also branch: each option carries its own nested lines. The methods keep no
 * state of their own and read or change player knowledge, choices, quest steps and achievements
 * only through DialogRepository helpers and entity creation.
 */
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        #region Add to Dialogs List
        
        /// <summary>
        /// Builds the scenario that follows Morzok's death. Shared steps run first, then one of two
        /// branches picked by whether the machine part was tainted, then shared closing steps. The
        /// branches differ in the dropped arm item, the acrobat group activated, the spoken lines
        /// and which acrobats disappear. Both set the same quest step, UnclesTask at EscapeCaves.
        /// </summary>
        private static void AddAfterMorzokDied(DialogRepository repo)
        {
            // The anonymous object only names the three conditions so the scenario list below
            // reads clearly. Each check is passed as a lambda rather than a value, so none is
            // computed when this object is built. The tainted and not-tainted checks negate the
            // same Contain call, so when read against the same choices exactly one of them holds.
            var condition = new
            {
                BossNotDefeated = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.BossDefeated),
                MachinePartWasTainted = DialogRepository.Condition(() => DialogRepository.PlayerChoices.Contain(Choice.MachinePartWasTainted)),
                MachinePartWasNotTainted = DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(Choice.MachinePartWasTainted)),
            };

            // The BossNotDefeated guard is the first entry, so when the boss flag is still false
            // its ForceEnd is reached before the achievement update, the permanent bossSpawn
            // deactivation and everything after it. ProgressSaves comes after both branches, so
            // whichever branch ran is already applied when it is reached. The closing ForceEnd
            // follows it.
            repo.AddStageDialogScenario(
                DialogScenarioId.AfterMorzokDied,
                condition.BossNotDefeated.Then(() => new[] {DialogRepository.ForceEnd}),
                DialogRepository.Execute(_ => { Assets.Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatMorzok, 1); }),
                "bossSpawn".DeactivatesPermanently(),
                DialogRepository.UnskippableSilenceFor(9.2f),
                DialogRepository.HeroMovesTo(1, true),
                "RoomSoundChangedAfterMorzokDies".Activates(),
                condition.MachinePartWasTainted.Then(() => new DialogLine[]
                {
                    DialogRepository.BlackoutFor(1),
                    "morzokHand".Drops(ItemPrototypeId.ArmOfMorzokTinted),
                    "acrobatsTainted".Activates(),
                    "normalDoor".DeactivatesPermanently(),
                    "wallbreak".Appears(false),
                    "cagesOk".DeactivatesPermanently(),
                    "cagesMess".Activates(),
                    DialogRepository.UnskippableSilenceFor(2.5f),
                    DialogRepository.ShortSilence,
                    DialogRepository.CameraShakes,
                    DialogRepository.ShortSilence,
                    "imp".Says("Huh?", "2_huh", seconds: 0.7f, waitToEnd: true),
                    DialogRepository.ShortSilence,
                    "acrobat1".Says("Thank Lord, you've got us out of there!", term: "2_saved", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    DialogRepository.CameraStartsConstantShaking(ConstantShakingPreset.EarthquakeSoft),
                    "acrobat2".Says("Oh mighty hero, who saveth us! I praise thine...",
                        term: "2_praise", seconds: 1.9f),
                    DialogRepository.ShortSilence,
                    "acrobat2".Says("Holy crap, is that... <shakeall a=0.15>Tom's intestines</shakeall>?!",
                        term: "2_intestines", seconds: 1.3f),
                    DialogRepository.ShortSilence,
                    "acrobat1".Says("Move your arse or <shakeall a=0.15>WE'LL GET SQUASHED LIKE HIM!</shakeall>",
                        term: "2_squashed", seconds: 1.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("...I mean, of courseee the whole thing is falling apart!",
                        term: "2_falling_apart", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    "imp".Says("What else to expect after defeating a boss wannabe weirdo at the end of their lair?",
                        term: "2_boss", seconds: 2.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("No time like the present, bud. <shakeall a=0.15>RUN!</shakeall>",
                        term: "2_run", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    DialogRepository.BlackoutFor(2),
                    DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.EscapeCaves),
                    "acrobat1".Disappears(),
                    "acrobat2".Disappears()
                }),
                condition.MachinePartWasNotTainted.Then(() => new DialogLine[]
                {
                    DialogRepository.BlackoutFor(1),
                    "morzokHand".Drops(ItemPrototypeId.ArmOfMorzok),
                    "acrobatsNotTainted".Activates(),
                    "normalDoor".DeactivatesPermanently(),
                    "wallbreak".Appears(false),
                    "cagesOk".DeactivatesPermanently(),
                    "cagesMess".Activates(),
                    DialogRepository.UnskippableSilenceFor(2.5f),
                    DialogRepository.ShortSilence,
                    DialogRepository.CameraShakes,
                    DialogRepository.ShortSilence,
                    "imp".Says("Huh?", "1_huh", seconds: 0.7f, waitToEnd: true),
                    DialogRepository.ShortSilence,
                    "acrobat3".Says("I thought I was a goner! Thank you!", "1_was_goner", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    "acrobat3".Says("But they've got Tom and Dick as well!", "1_others", seconds: 2),
                    DialogRepository.ShortSilence,
                    DialogRepository.CameraStartsConstantShaking(ConstantShakingPreset.EarthquakeSoft),
                    "imp".Says("Looks like we're not out of the woods yet.", "1_woods_joke",
                        seconds: 1.9f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Well, caves.", "1_woods_joke_1", seconds: 0.7f),
                    DialogRepository.ShortSilence,
                    "acrobat3".Says("We've got to...", "1_interrupted", seconds: 0.8f),
                    DialogRepository.ShortSilence,
                    "acrobat3".Says(
                        "<shakeall a=0.15>OH DEAR LORD!</shakeall> Is that Tom's EYE over there?! HE WAS LIKE A BROTHER TO ME!",
                        "1_eye", seconds: 2.7f),
                    DialogRepository.ShortSilence,
                    "imp".Says("...I mean, of courseeee the whole thing is falling apart!",
                        "1_fallina_apart",
                        seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    "imp".Says("What else to expect after defeating a boss wannabe weirdo at the end of their lair?",
                        "1_boss",
                        seconds: 2.5f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Why are you still standing here? <shakeall a=0.15>RUN!</shakeall>", "1_run",
                        seconds: 1.5f),
                    DialogRepository.ShortSilence,
                    DialogRepository.BlackoutFor(2),
                    DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.EscapeCaves),
                    "acrobat3".Disappears()
                }),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd
            );
        }

        /// <summary>
        /// Builds the encounter with three fleeing midgets. It plays a camera-focused exchange,
        /// restores the camera and then offers the player two options keyed "kill" and "spare".
        /// Each option records its own choice in the MidgetCaves knowledge and updates a different
        /// achievement. "kill" updates Exterminator with the MidgetsKilled parameter and turns all
        /// three midgets hostile. "spare" updates Pacifist with MidgetsSpared, blacks out for 2 and
        /// removes all three midgets.
        /// </summary>
        private static void AddFleeingMidgetsOnEscape(DialogRepository repo)
        {
            // The achievement parameters are passed as nameof strings, so renaming
            // AchievementParameterId.MidgetsKilled or MidgetsSpared also changes the text handed
            // to AddAchievementParameterToAdd. The choices are added through Knowledge lambdas, so
            // they only take effect when the chosen branch runs.
            repo.AddStageDialogScenario(
                DialogScenarioId.FleeingMidgetsOnEscape,
                "fleeingMidget1".GetsCameraFocus(),
                DialogRepository.Silence,
                "fleeingMidget3".Says("I've told you not to touch those support beams!", term: "support_beams",
                    seconds: 1.8f),
                DialogRepository.ShortSilence,
                "fleeingMidget3".Says("But noooo, why listen to the only one actual engineer here!",
                    term: "why_listen", seconds: 2f),
                DialogRepository.ShortSilence,
                "fleeingMidget2".Says("Oh, choke on a pocket tape, smartass.", term: "choke", seconds: 1.5f),
                DialogRepository.ShortSilence,
                "fleeingMidget1".Says("Shut up and just run!", term: "stfu", seconds: 1.2f),
                DialogRepository.ShortSilence,
                DialogRepository.RestoreCamera,
                "imp".Says("We don't have time for this, bud.", term: "no_time", seconds: 1.7f),
                "player".SaysOneOf(
                    "We're purging these caves once and for all. (kill)".ToPlayerLine("kill",
                        () => new[]
                        {
                            DialogRepository.ShortSilence,
                            DialogRepository.ImpDisagrees(),
                            "imp".Says("Damn you're determined, huh.", term: "determination", seconds: 1.2f),
                            DialogRepository.Knowledge(x => x.Choices.MidgetCaves.Add(Choice.CavesFleeingMidgetsKilled)),
                            DialogRepository.Execute(_ =>
                                Assets.Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.Exterminator, 1)
                                    .AddAchievementParameterToAdd(nameof(AchievementParameterId.MidgetsKilled))),
                            "fleeingMidget1".BecomesHostile(false),
                            "fleeingMidget2".BecomesHostile(false),
                            "fleeingMidget3".BecomesHostile(false)
                        }),
                    "Yeah, screw it. (run for your life)".ToPlayerLine("spare",
                        () => new[]
                        {
                            "imp".Says("Agreed.", term: "agreed", seconds: 0.7f),
                            DialogRepository.ShortSilence,
                            DialogRepository.Knowledge(x => x.Choices.MidgetCaves.Add(Choice.CavesFleeingMidgetsSpared)),
                            DialogRepository.Execute(_ =>
                                Assets.Entitas.CreateEntity
                                    .AsAchievementUpdate(AchievementTypeId.Pacifist, 1)
                                    .AddAchievementParameterToAdd(
                                        nameof(AchievementParameterId.MidgetsSpared))),
                            DialogRepository.BlackoutFor(2),
                            "fleeingMidget1".Disappears(),
                            "fleeingMidget2".Disappears(),
                            "fleeingMidget3".Disappears(),
                        })
                )
            );
        }

        /// <summary>
        /// Builds the talk with the voice at the delivery passage door. The voice asks for a
        /// permit, and the player then gets a looping choice list with loop marker 1 and a single
        /// give-up option. That option's shown text and its key are the same string.
        /// </summary>
        private static void AddDeliveryPassageDoor(DialogRepository repo)
        {
            // Holds one condition: whether the player has the DeliveryPassageKey item. It is
            // checked only inside the give-up option, so it affects nothing until that option is
            // picked.
            var condition = new
            {
                If = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.DeliveryPassageKey))
            };

            // Picking the give-up option plays the imp's disagreeing lines only when the player
            // holds the key. Without the key, the option's nested array holds just the conditional
            // entry, so nothing more from this scenario is shown for it.
            repo.AddStageDialogScenario(
                DialogScenarioId.DeliveryPassageDoor,
                "voiceFromPipe".GetsCameraFocus(),
                DialogRepository.Silence,
                "voiceFromPipe".Says("YOUR PERMIT TICKET", term: "request", seconds: 1.5f),
                DialogRepository.ShortSilence,
                "player".SaysOneOfWithLoop(loopMarker: 1,
                    () => new[]
                    {
                        "I believe I've left it at home. (Give up)"
                            .ToPlayerLine(
                                "I believe I've left it at home. (Give up)",
                                () => new[]
                                {
                                    condition.If.Then(() => new[]
                                    {
                                        DialogRepository.ShortSilence,
                                        DialogRepository.ImpDisagrees(),
                                        "imp".Says(
                                            "Hmmmm... Why did you do that I'm fairly sure you can just stone wall them.",
                                            term: "logic",
                                            seconds: 3.5f)
                                    })
                                }
                            )
                    }
                )
            );
        }
        
        /// <summary>
        /// Builds the check that stops the player from leaving without the machine part. When
        /// TheMachinePart is in the inventory, the trigger objects dialogZone and movementBlock are
        /// deactivated permanently and the scenario force-ends. Otherwise the imp tells the player
        /// to go back, and the hero is moved back for 0.5.
        /// </summary>
        private static void AddEnsurePartPicked(DialogRepository repo)
        {
            // Holds one condition on inventory alone. Picking up TheMachinePart at any time before
            // the trigger fires sends the next run into the early-exit branch.
            var condition = new
            {
                PlayerHasPart = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.TheMachinePart))
            };

            // The inventory branch comes first, so a player who already holds the part never hears
            // the imp's lines. The permanent deactivations come before ForceEnd in that branch, so
            // the zone and block are removed before the scenario ends. Without the part, the
            // scenario ends with the hero moved back, and both objects stay active.
            repo.AddStageDialogScenario(
                DialogScenarioId.EnsurePartPicked,
                condition.PlayerHasPart.Then(() => new[]
                {
                    "dialogZone".DeactivatesPermanently(),
                    "movementBlock".DeactivatesPermanently(),
                    DialogRepository.ForceEnd
                }),
                DialogRepository.ImpSquints(),
                "imp".Says("Hold on. Those guys definitely were trying to drag the thing we need.",
                    term: "smth_we_need", seconds: 2.8f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpDisagrees(),
                "imp".Says("I don't want to backtrack here later.", term: "backtrack", seconds: 1.2f),
                DialogRepository.ShortSilence,
                "imp".Says("Go grab it now.", term: "go_get", seconds: 1.5f),
                DialogRepository.HeroMovesBackFor(0.5f));
        }
        #endregion
    }
}
