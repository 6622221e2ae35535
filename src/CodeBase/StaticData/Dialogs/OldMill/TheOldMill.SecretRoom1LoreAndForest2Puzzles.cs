/*
 * Registers the stage dialog scenarios for the mill forest's first secret room and its second
 * forest area: three lore readings, intro dialogs for two droplet puzzles, and follow-ups for
 * those puzzles and two gravity puzzles. Each method hands the repository an ordered list of lines
 * under one DialogScenarioId, and the lines run in the order listed. Scene objects are named by
 * string keys such as "beamEmitter", "gravityPuzzle" and "chest". Puzzle intros branch on whether
 * the player holds ItemPrototypeId.StormForest2PuzzlePart. Installing the part turns on a beam and
 * enables the puzzle, and the next scenario does the same for the gravity puzzle.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using Gameplay.Dialogs.StageDialogs;
using View.Controllers.Items.Trade;
using View.Controllers.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace CodeBase.StaticData.Dialogs.OldMill
{
    public partial class TheOldMill
    {
        /// <summary>
        /// Plays a diary reading as "imp" lines with a ShortSilence after each one, including the
        /// last. The second argument of Says is a key that is unique within this scenario
        /// ("lore_intro", "lore_1" and so on). The float after it varies with each line's text,
        /// from 1.2 to 3.2 here.
        /// </summary>
        private static void AddMillForestSecretRoom1Note2(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForestSecretRoom1Note2,
            "imp".Says("Diary logs, schematics...", "lore_intro", 1.2f),
            ShortSilence,
            "imp".Says("'...Despite any amounts of experiments, the result is always same...'", "lore_1", 2.2f),
            ShortSilence,
            "imp".Says("'...I can't believe the Constant is intertwined so deeply in literally every aspect of our lives.'", "lore_2", 3.2f),
            ShortSilence,
            "imp".Says("'...could it be that Brotherhood knew about this oddities?'", "lore_3", 3.2f),
            ShortSilence,
            "imp".Says("The heck they are talking about?..", "lore_outro", 2.2f),
            ShortSilence
            );
        
        /// <summary>
        /// Has the same Says-then-ShortSilence shape as the diary reading. The "letter_interlude"
        /// keys mark the imp's own remarks, which sit between the quoted fragments "letter_1" to
        /// "letter_3".
        /// </summary>
        private static void AddMillForestSecretRoom1Letter(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForestSecretRoom1Letter,
            "imp".Says("Several scrapped papers, clearly unfinished.", "letter_intro",1.8f),
            ShortSilence,
            "imp".Says("They read: '...goes further than the sky, deeper than the deep dark down deep down...'", "letter_1", 2.8f),
            ShortSilence,
            "imp".Says("'...the queen who would show me...'", "letter_2", 1.7f),
            ShortSilence,
            "imp".Says("So we are talking adventures? Oh, look, treasure mention!", "letter_interlude_1", 2.7f),
            ShortSilence,
            "imp".Says("'...a priceless treasure, the one I wish to spend the rest of my life...'", "letter_3", 3.1f),
            ShortSilence,
            "imp".Says("Damn, the rest is unintelligible!", "letter_interlude_2",1.7f),
            ShortSilence
            );

        /// <summary>
        /// Holds a single imp remark followed by a silence, with no choice and no ForceEnd.
        /// </summary>
        private static void AddMillForestSecretRoom1Portrait(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForestSecretRoom1Portrait,
            "imp".Says("...she looks intense, don't you think?", "describe", 1.8f),
            ShortSilence
            );
        
        
        /// <summary>
        /// Builds the first droplet puzzle's intro, with a branch for each state of
        /// ItemPrototypeId.StormForest2PuzzlePart in the player's inventory. The two conditions
        /// negate the same PlayerHas check inside lambdas, so the check runs when the scenario
        /// reaches it rather than at registration. Without the part, the only choice is to skip and
        /// end. With the part, the player can install it or keep it.
        /// </summary>
        private static void AddMillForest2DropletPuzzle1Intro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
        {
            (var hasNoPart,var hasPart) =
                (Assets.CodeBase.StaticData.Repositories.DialogRepository.Condition(() => !PlayerHas(ItemPrototypeId.StormForest2PuzzlePart)), Assets.CodeBase.StaticData.Repositories.DialogRepository.Condition(() => PlayerHas(ItemPrototypeId.StormForest2PuzzlePart)));
            // In the install choice, LosesItem comes first, then the beam bulb, the
            // DropletPuzzleController and ToggleByAttack on "dropletPuzzle" are turned on. After
            // that "uiInteractor" is permanently deactivated, so this intro cannot be triggered
            // again, and ProgressSaves runs only after every change. The keep choice changes
            // nothing, so the part stays in the inventory for a later attempt.
            repo.AddStageDialogScenario(DialogScenarioId.MillForest2DropletPuzzle1Intro,
                hasNoPart
                    .Then(() => new DialogLine[]
                    {
                        "imp".Says("It's not gonna work. We're clearly missing something.", "condition_1", 2.2f),
                        ShortSilence,
                        "player".SaysOneOf(new PlayerLine[]
                        {
                            "We'll get back to it later.".ToPlayerLine("skip", () => new DialogLine[]
                            {
                                ShortSilence,
                                ForceEnd
                            })
                        })
                    }),
                hasPart
                    .Then(() => new DialogLine[]
                    {
                        "imp".Says("So we were missing a part here. Or we can use it later?..", "condition_2", 2.2f),
                        ShortSilence,
                        "player".SaysOneOf(new PlayerLine[]
                        {
                            "Install the missing part".ToPlayerLine("install", () => new DialogLine[]
                            {
                                "player".LosesItem(ItemPrototypeId.StormForest2PuzzlePart),
                                ShortSilence,
                                "beamEmitter".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
                                "dropletPuzzle".Executes(droplet => droplet.gameObject.GetComponent<DropletPuzzleController>().Activate()),
                                "dropletPuzzle".ActivatesComponent<ToggleByAttack>(),
                                "uiInteractor".DeactivatesPermanently(),
                                ProgressSaves,
                                ForceEnd
                            }),
                            "Save part for later and do not install.".ToPlayerLine("reject", () => new DialogLine[]
                            {
                                ShortSilence,
                                ForceEnd
                            }),
                        })
                    })
                );
        }

        /// <summary>
        /// Runs the cutscene for the first droplet puzzle. The camera goes to "chest" and the chest
        /// opens. The camera then moves to "gravityPuzzle", and both beam emitters light one after
        /// the other with unskippable pauses. Next the gravity puzzle's DropletPuzzleController is
        /// activated and ToggleByAttack is enabled on it. Progress is saved before RestoreCamera
        /// and the imp's comments, so the puzzle state is already stored when control returns.
        /// UnskippableSilenceFor(2f) holds on the gravity puzzle before the bulbs change.
        /// </summary>
        private static void AddMillForest2DropletPuzzle1Solved(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForest2DropletPuzzle1Solved,
            ShortSilence,
            "chest".GetsCameraFocus(),
            UnskippableSilenceFor(1f),
            "chest".Opens(),
            SilenceFor(1f),
            "gravityPuzzle".GetsCameraFocus(),
            UnskippableSilenceFor(2f),
            "beamEmitter".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
            UnskippableShortSilence,
            "beamEmitter2".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
            UnskippableShortSilence,
            "gravityPuzzle".Executes(droplet => droplet.gameObject.GetComponent<DropletPuzzleController>().Activate()),
            ShortSilence,
            "gravityPuzzle".ActivatesComponent<ToggleByAttack>(),
            ProgressSaves,
            RestoreCamera,
            "imp".Says("Has to work now for sure.", "works", 2f),
            ShortSilence,
            "imp".Says("Couldn't they build just one machine to rule them all?", "one_machine", 2f),
            ShortSilence,
            ForceEnd
        );
        
        /// <summary>
        /// Reveals "secretDoor" under camera focus and holds for an unskippable 2f before
        /// RestoreCamera. There is no ProgressSaves or ForceEnd here, unlike the droplet scenarios,
        /// and the last line is a ShortSilence.
        /// </summary>
        private static void AddMillForest2GravityPuzzle1Solved(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForest2GravityPuzzle1Solved,
            "imp".Says("Hope this waste of time was worth something.", "grump", 2f),
            ShortSilence,
            "secretDoor".GetsCameraFocus(),
            "secretDoor".Appears(),
            UnskippableSilenceFor(2f),
            RestoreCamera,
            ShortSilence,
            "imp".Says("Nevermind!", "reaction_1", 1f),
            ShortSilence
        );

        /// <summary>
        /// Builds the second droplet puzzle's intro, with the same complementary PlayerHas
        /// conditions as the first puzzle. Here the imp's "intro" line plays before either branch,
        /// whatever the inventory holds. The choice keys use "intro_accept" in the no-part branch
        /// and "r_accept" or "r_install" in the has-part branch, so those keys differ between the
        /// two paths.
        /// </summary>
        private static void AddMillForest2DropletPuzzle2Intro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo)
        {
            (var hasNoPart,var hasPart) =
                (Assets.CodeBase.StaticData.Repositories.DialogRepository.Condition(() => !PlayerHas(ItemPrototypeId.StormForest2PuzzlePart)), Assets.CodeBase.StaticData.Repositories.DialogRepository.Condition(() => PlayerHas(ItemPrototypeId.StormForest2PuzzlePart)));
            // The has-part branch lists deferring first and installing second. The install steps
            // match the first puzzle's install choice: the item is removed, the beam and the
            // puzzle are turned on, the interactor is deactivated permanently, and only then is
            // progress saved.
            repo.AddStageDialogScenario(DialogScenarioId.MillForest2DropletPuzzle2Intro,
                "imp".Says("Seems something's missing", "intro", 2f),
                ShortSilence,
                hasNoPart.Then(() => new DialogLine[]
                {
                    "player".SaysOneOf(new PlayerLine[]
                    {
                        "I'll see what I can do.".ToPlayerLine("intro_accept", () => new DialogLine[]
                        {
                            ShortSilence,
                            ForceEnd
                        })
                    })
                }),
                hasPart.Then(()=> new DialogLine[]
                {
                    "player".SaysOneOf(new PlayerLine[]
                    {
                        "I'll see what I can do.".ToPlayerLine("r_accept", () => new DialogLine[]
                        {
                            ShortSilence,
                            ForceEnd
                        }),
                        "Install the missing part".ToPlayerLine("r_install", () => new DialogLine[]
                        {
                            "player".LosesItem(ItemPrototypeId.StormForest2PuzzlePart),
                            ShortSilence,
                            "beamEmitter".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
                            "dropletPuzzle".Executes(droplet => droplet.gameObject.GetComponent<DropletPuzzleController>().Activate()),
                            "dropletPuzzle".ActivatesComponent<ToggleByAttack>(),
                            "uiInteractor".DeactivatesPermanently(),
                            ProgressSaves,
                            ForceEnd
                        })
                    })
                })
            );
        }
        
        /// <summary>
        /// Turns on both beam emitters and the gravity puzzle, like the first droplet follow-up,
        /// but there is no chest and the camera focus is shorter. Here ToggleByAttack is enabled
        /// right after Activate, and the unskippable pause comes after both. ProgressSaves again
        /// comes before RestoreCamera. The last imp line leads straight into ForceEnd without a
        /// silence.
        /// </summary>
        private static void AddMillForest2DropletPuzzle2Solved(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForest2DropletPuzzle2Solved,
            ShortSilence,
            "gravityPuzzle".GetsCameraFocus(),
            ShortSilence,
            "beamEmitter".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
            UnskippableShortSilence,
            "beamEmitter2".Executes(emitter => emitter.gameObject.GetComponent<DropletPuzzleBeamBulb>().TurnOn()),
            UnskippableShortSilence,
            "gravityPuzzle".Executes(droplet => droplet.gameObject.GetComponent<DropletPuzzleController>().Activate()),
            "gravityPuzzle".ActivatesComponent<ToggleByAttack>(),
            UnskippableShortSilence,
            ProgressSaves,
            RestoreCamera,
            "imp".Says("Oh, that thing works now", "works", 2f),
            ShortSilence,
            "imp".Says("Couldn't they build just one machine to rule them all?", "one_machine", 2f),
            ForceEnd
        );
        
        /// <summary>
        /// Opens "chest" under camera focus with an UnskippableSilence before the camera is
        /// restored, then plays the imp's reaction. Like the first gravity follow-up, it has no
        /// ForceEnd and no save step.
        /// </summary>
        private static void AddMillForest2GravityPuzzle2Solved(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForest2GravityPuzzle2Solved,
            "imp".Says("Useless machinery.", "grump", 2f),
            ShortSilence,
            "chest".GetsCameraFocus(),
            "chest".Opens(),
            UnskippableSilence,
            RestoreCamera,
            ShortSilence,
            "imp".Says("Okay, I take my words back.", "reaction_1", 1.9f),
            ShortSilence
        );
        
        /// <summary>
        /// Offers a looping player choice built by a lambda. The lambda builds the PlayerLine array
        /// each time it is invoked, not once at registration. "library_open" gets the
        /// ConstrainedInventory component on "puzzleContainer", calls Open on it and then ends the
        /// dialog. "puzzle_away" only ends the dialog. Both choices end with ForceEnd, so neither
        /// one returns to the loop.
        /// </summary>
        private static void AddMillForestSecretRoom2GravityPuzzleIntro(Assets.CodeBase.StaticData.Repositories.DialogRepository repo) => repo.AddStageDialogScenario(DialogScenarioId.MillForestSecretRoom2GravityPuzzleIntro,
            "player".SaysOneOfWithLoop(1, () => new PlayerLine[]
            {
                "*open container*".ToPlayerLine("library_open", () => new DialogLine[]
                {
                    "puzzleContainer".Executes(x => x.GetComponent<ConstrainedInventory>().Open()),
                    ForceEnd
                }),
                "*step away*".ToPlayerLine("puzzle_away", () => new DialogLine[]
                {
                    ForceEnd
                }),
            })
        );
    }
}
