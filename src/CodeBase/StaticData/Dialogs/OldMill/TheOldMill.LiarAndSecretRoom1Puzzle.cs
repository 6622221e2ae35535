/*
 * Registers the stage dialog scenarios for an old-mill storyline: a liar character's intro, trap
 * and outro scenes, plus a secret-room droplet puzzle, its hint and its notes. Each private static
 * method takes the DialogRepository and calls AddStageDialogScenario once, passing a
 * DialogScenarioId value followed by an ordered list of steps. Branches are built from
 * DialogRepository.Condition lambdas that read Player.Knowledge.Dialogs.OldMill flags or the
 * player's inventory. The scenes share state through those flags: the trap scene sets
 * UntransformedLiarTrappedTheHero, which the intro and outro test, and every outro ending sets
 * UntransformedLiarRetaliated, which the outro also tests.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Managers.Loot.ItemTransformation;
using CodeBase.Gameplay.Quests;
using View.Controllers.Items.Trade;

namespace CodeBase.StaticData.Dialogs.OldMill {
    using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;

    public partial class TheOldMill {

        /// <summary>
        /// Builds the intro scenario for the liar. Each condition wraps a lambda, so the knowledge
        /// flags and inventory are read whenever the lambda is invoked, not once when this method
        /// registers the scenario.
        /// </summary>
        private static void AddMillForest3LiarIntro(DialogRepository repo) {
            // The anonymous object only groups named conditions so the branches below read as
            // If.X.Then(...). QuestAgreedGavePart needs both UntransformedLiarQuestAgreed and
            // UntransformedLiarPartGiven to be true, so having agreed without handing over the
            // part does not satisfy it.
            var If = new {
                IntroSeen =
                    DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarIntroSeen),
                IntroNotSeen =
                    DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarIntroSeen),

                QuestAgreed =
                    DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarQuestAgreed),
                QuestNotAccepted =
                    DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarQuestAgreed),
                QuestAgreedGavePart =
                    DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarQuestAgreed &&
                                    DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarPartGiven),

                HeroWasTrapped =
                    DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarTrappedTheHero),

                NoPuzzlePartInInventory =
                    DialogRepository.Condition(() => !DialogRepository.PlayerHas(ItemPrototypeId.StormForest3PuzzlePart)),
                PuzzlePartInInventory =
                    DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.StormForest3PuzzlePart))
            };

            // The trapped branch holds nothing but ForceEnd. The agreed-and-gave-part branch moves
            // LiarTask to ExploreSecretRoom before ForceEnd. IntroSeen and IntroNotSeen are exact
            // complements of one flag, so exactly one of them is true at any moment, and each
            // contains only LocEmpty. SilenceFor(1f) is a plain trailing step outside every
            // branch.
            repo.AddStageDialogScenario(MillForest3LiarIntro,
                If.HeroWasTrapped.Then(() => new[] { DialogRepository.ForceEnd }),
                If.QuestAgreedGavePart.Then(() => new[] {
                    DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.ExploreSecretRoom),
                    DialogRepository.ForceEnd
                }),
                If.IntroSeen.Then(() => new[] {
                    DialogRepository.LocEmpty,
                }),
                If.IntroNotSeen.Then(() => new[] {
                    DialogRepository.LocEmpty
                }),
                DialogRepository.SilenceFor(1f));
        }

        /// <summary>
        /// Builds the confrontation that follows the trap. Every ending inside it sets
        /// UntransformedLiarRetaliated and completes LiarTask, and the Retaliated condition tests
        /// that same flag.
        /// </summary>
        private static void AddMillForest3LiarOutro(DialogRepository repo) {
            // HeroWasTrapped and HeroWasntTrapped are complements of
            // UntransformedLiarTrappedTheHero. Retaliated reads a separate flag, so it can be true
            // together with either of them.
            var If = new {
                HeroWasTrapped =
                    DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarTrappedTheHero),
                HeroWasntTrapped =
                    DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarTrappedTheHero),
                Retaliated = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.UntransformedLiarRetaliated)
            };

            // The trapped branch first moves the hero with HeroMovesTo(1, true) and turns the liar
            // toward the player. It then offers three choices: KILL, lore and SPARE_1. The lore
            // choice plays three liar lines and then opens a nested choice between KILL_2 and
            // SPARE_2. Each of the four endings drops StormForest3PuzzlePart, sets
            // UntransformedLiarRetaliated, completes LiarTask and ends with ForceEnd. The two kill
            // endings also call BecomesHostile(false) right after the liar's line.
            repo.AddStageDialogScenario(MillForest3LiarOutro,
                If.HeroWasntTrapped.Then(() => new[] { DialogRepository.ForceEnd }),
                If.Retaliated.Then(() => new[] { DialogRepository.ForceEnd }),
                If.HeroWasTrapped.Then(() => new[] {
                    DialogRepository.HeroMovesTo(1,
                        true),
                    "untransformedLiar".Turns(DialogRepository.ToPlayer),
                    DialogRepository.ShortSilence,
                    "untransformedLiar".Says("WHAT? How are you not dead?!",
                        "expo_1", 2f),
                    DialogRepository.ShortSilence,
                    "player".SaysOneOf(
                        "Fuck you, that's how. Now - DIE.".ToPlayerLine("KILL", () => new[] {
                            "untransformedLiar".Says("<wiggle a=0.5 f=1.4>Not again, NOT AGAIN!</wiggle>",
                                "k_1_answer", 1.4f),
                            "untransformedLiar".BecomesHostile(false),
                            "untransformedLiar".Drops(ItemPrototypeId.StormForest3PuzzlePart),
                            DialogRepository.SetQuestComplete(QuestId.LiarTask),
                            DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarRetaliated = true),
                            DialogRepository.ForceEnd
                        }),
                        "Who's the Golden Boy?".ToPlayerLine("lore", () => new[] {
                            "untransformedLiar".Says("Feathery bastard's precious protégé!",
                                "l_1_answer_1", 1.4f),
                            DialogRepository.ShortSilence,
                            "untransformedLiar".Says("Always the best, always despising me!",
                                "l_1_answer_2", 1.4f),
                            DialogRepository.ShortSilence,
                            "untransformedLiar".Says("I'm never good enough! NEVER! ENOUGH!",
                                "l_1_answer_3", 1.4f),
                            "player".SaysOneOf(
                                "You're pathetic. And you tried to kill me. Now - DIE.".ToPlayerLine(
                                    "KILL_2", () => new[] {
                                        DialogRepository.ShortSilence,
                                        DialogRepository.Execute(_ => {
                                            // The achievement entity is created inside an Execute
                                            // step, so it is built when the dialog reaches this
                                            // point in the KILL_2 ending, not when the scenario is
                                            // registered. It adds 1 to Exterminator and attaches
                                            // the parameter LiarKilled.
                                            Assets.Entitas.CreateEntity.AsAchievementUpdate(
                                                    AchievementTypeId.Exterminator, 1)
                                                .AddAchievementParameterToAdd(
                                                    "LiarKilled");
                                        }),
                                        "untransformedLiar".Says("<wiggle a=0.5 f=1.4>Not again, NOT AGAIN!</wiggle>",
                                            "k_2_answer", 1.4f),
                                        "untransformedLiar".BecomesHostile(false),
                                        "untransformedLiar".Drops(ItemPrototypeId.StormForest3PuzzlePart),
                                        DialogRepository.SetQuestComplete(QuestId.LiarTask),
                                        DialogRepository.Knowledge(x =>
                                            x.Dialogs.OldMill.UntransformedLiarRetaliated = true),
                                        DialogRepository.ForceEnd
                                    }),
                                "...Give the part back and I'll forget you exist.".ToPlayerLine(
                                    "SPARE_2", () => new[] {
                                        DialogRepository.Execute(_ => {
                                            // SPARE_2 records the Pacifist achievement with 1 and
                                            // the parameter LiarSpared as its first step, before
                                            // the silence and the liar's reply. In this ending the
                                            // retaliation flag is set before the quest is
                                            // completed, which is the reverse of the kill endings.
                                            Assets.Entitas.CreateEntity.AsAchievementUpdate(
                                                    AchievementTypeId.Pacifist, 1)
                                                .AddAchievementParameterToAdd("LiarSpared");
                                        }),
                                        DialogRepository.ShortSilence,
                                        "untransformedLiar".Says(
                                            "I hate you both! Take it and leave me alone!",
                                            "s_2_answer_1", 2.8f),
                                        "untransformedLiar".Drops(ItemPrototypeId.StormForest3PuzzlePart),
                                        DialogRepository.Knowledge(x =>
                                            x.Dialogs.OldMill.UntransformedLiarRetaliated = true),
                                        DialogRepository.SetQuestComplete(QuestId.LiarTask),
                                        DialogRepository.ForceEnd
                                    }))
                        }),
                        "...Want to give the part back?".ToPlayerLine("SPARE_1", () => new[] {
                            DialogRepository.Execute(_ => {
                                // The same Pacifist update appears in the top-level SPARE_1
                                // ending, so sparing the liar records it from either depth of the
                                // menu. After this step the branch follows SPARE_2's order but
                                // plays its own reply line, with the key s_1_answer_1 and a length
                                // of 2.9f.
                                Assets.Entitas.CreateEntity.AsAchievementUpdate(AchievementTypeId.Pacifist, 1)
                                    .AddAchievementParameterToAdd("LiarSpared");
                            }),
                            DialogRepository.ShortSilence,
                            "untransformedLiar".Says("I hate you! I HATE YOU! Take it and leave me!", "s_1_answer_1", 2.9f),
                            "untransformedLiar".Drops(ItemPrototypeId.StormForest3PuzzlePart),
                            DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarRetaliated = true),
                            DialogRepository.SetQuestComplete(QuestId.LiarTask),
                            DialogRepository.ForceEnd
                        }))
                    })
            );
        }

        /// <summary>
        /// This scene moves LiarTask to RetaliateForBetrayal, turns on the leech spawners and
        /// permanently removes the darkness. ProgressSaves comes just before the dialog ends, after
        /// every knowledge and quest change above it.
        /// </summary>
        private static void AddMillForest3LiarsTrap(DialogRepository repo) {
            // The door is locked with ItemPrototypeId.UnexistingKey as the first step, and the
            // trapped flag is set immediately afterward, before any line plays. That flag is the
            // one the intro checks before it ends at once and the one the outro needs before it
            // runs the confrontation. The last liar line passes a fourth argument of false, which
            // no other line in this scene does.
            repo.AddStageDialogScenario(MillForest3LiarsTrap,
                "door".Locks(ItemPrototypeId.UnexistingKey),
                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarTrappedTheHero = true),
                "untransformedLiar".Says("<shakeall a=0.15>KHA-HA-CA-CAW-ha-ha!</shakeall>", "laughter", 2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Now YOU are being laughed at!", "expo_1", 2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("How does it feel to be mocked and pushed around?!", "expo_2", 2.2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("So curious as <i>him</i>! So STUPID as </i>him</i>!!", "expo_3", 2.8f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("<wiggle a=0.5 f=1.4>Some secrets ARE deadly after all, eh, <i>Golden Boy</i></wiggle>?",
                    "expo_4", 2.7f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("<shakeall a=0.15>A-HA-CA-CAW-HA!</shakeall>", "expo_laughter", 1.5f, false),
                DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.RetaliateForBetrayal),
                "leechSpawners".Activates(),
                DialogRepository.ShortSilence,
                "darkness".DeactivatesPermanently(),
                DialogRepository.ProgressSaves,
                DialogRepository.ForceEnd);
        }

        /// <summary>
        /// Presents two player choices through SaysOneOfWithLoop with a first argument of 1. Either
        /// choice ends the dialog with ForceEnd.
        /// </summary>
        private static void AddMillForestSecretRoom1DropletPuzzleIntro(DialogRepository repo) {
            // The open choice takes the ConstrainedInventory component from the object bound to
            // puzzleContainer and calls Open on it, then ends. The step-away choice ends without
            // touching the container.
            repo.AddStageDialogScenario(MillForestSecretRoom1DropletPuzzleIntro,
                "player".SaysOneOfWithLoop(1, () => new[] {
                    "*open container*".ToPlayerLine("library_open", () => new[] {
                        "puzzleContainer".Executes(
                            x => x.GetComponent<ConstrainedInventory>().Open()),
                        DialogRepository.ForceEnd
                    }),
                    "*step away*".ToPlayerLine("puzzle_away", () => new[] {
                        DialogRepository.ForceEnd
                    })
                })
            );
        }

        /// <summary>
        /// Builds the hint scene for the droplet puzzle. The three note lines always play, while
        /// the imp's opening remark is gated on SecretRoom1HintSeen.
        /// </summary>
        private static void AddMillForestSecretRoom1DropletPuzzleHint(DialogRepository repo) {
            // IntroNotSeen is the negation of SecretRoom1HintSeen, the same flag that the first
            // step of the scenario sets to true.
            var If = new {
                IntroNotSeen = DialogRepository.Condition(
                    () => !DialogRepository.Player.Knowledge.Dialogs.OldMill.SecretRoom1HintSeen)
            };

            // The steps run in order: set the flag, the conditional imp remark followed by a
            // silence, and then three note lines with a ShortSilence after each one, including the
            // last.
            repo.AddStageDialogScenario(MillForestSecretRoom1DropletPuzzleHint,
                DialogRepository.Knowledge(x => x.Dialogs.OldMill.SecretRoom1HintSeen = true),
                If.IntroNotSeen.Then(() => new[] {
                    "imp".Says("Lots of notes. And pretty suspicious liquid all over them.", "joke", 2.2f),
                    DialogRepository.ShortSilence
                }),
                "note".Says("...Beetle to boil first.", "hint_1", 1.8f),
                DialogRepository.ShortSilence,
                "note".Says("Add equally twice as much mixture...", "hint_2", 1.8f),
                DialogRepository.ShortSilence,
                "note".Says("...with beetle solution must you end.", "hint_3", 1.8f),
                DialogRepository.ShortSilence
            );
        }

        /// <summary>
        /// Plays the reward sequence for a solved droplet puzzle. It runs two imp lines, then moves
        /// the camera to the container while that container's potion is changed and its items are
        /// dropped.
        /// </summary>
        private static void AddMillForestSecretRoom1DropletPuzzleSolved(DialogRepository repo) {
            // After GetsCameraFocus the silences are unskippable. This keeps the view on
            // puzzleContainer while ChangePotion and then DropItems are called on its components,
            // and during the 2-second pause that follows. RestoreCamera comes only after that
            // pause, and a final ShortSilence closes the scene.
            repo.AddStageDialogScenario(MillForestSecretRoom1DropletPuzzleSolved,
                "imp".Says("So it filters and enhances essence. And those mix to panacea level elixirs.", "debrief_1", 3.4f),
                DialogRepository.ShortSilence,
                "imp".Says("Dice damn, screw the Equivalent Exchange!", "debrief_2", 1.2f),
                DialogRepository.ShortSilence,
                "puzzleContainer".GetsCameraFocus(),
                DialogRepository.UnskippableShortSilence,
                "puzzleContainer".Executes(_ => _.GetComponent<PotionChangerBehaviour>().ChangePotion()),
                "puzzleContainer".Executes(_ => _.GetComponent<ConstrainedInventory>().DropItems()),
                DialogRepository.UnskippableSilenceFor(2f),
                DialogRepository.RestoreCamera,
                DialogRepository.ShortSilence
            );
        }

        /// <summary>
        /// Plays four imp lines that read from the notes in the secret room. Each line is followed
        /// by a ShortSilence, and the scene has no conditions or state changes.
        /// </summary>
        private static void AddMillForestSecretRoom1Note1(DialogRepository repo) {
            // Every line after the first uses the same duration of 3.2f, while the opening line
            // uses 1.8f.
            repo.AddStageDialogScenario(MillForestSecretRoom1Note1,
                "imp".Says("Bunch of papers and formulas... Hm...", "lore_intro", 1.8f),
                DialogRepository.ShortSilence,
                "imp".Says("'...adding a specific amount seems to drastically improve the results'. Logs?", "lore_1", 3.2f),
                DialogRepository.ShortSilence,
                "imp".Says("'...numerical filter's value doesn't depend on neither substance, nor amount...'", "lore_2", 3.2f),
                DialogRepository.ShortSilence,
                "imp".Says("'...deduced... has to be a constant.'", "lore_3", 3.2f),
                DialogRepository.ShortSilence
            );
        }
    }
}
