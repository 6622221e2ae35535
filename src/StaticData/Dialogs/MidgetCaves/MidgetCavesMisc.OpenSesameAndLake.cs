/*
 * Registers several stage dialog scenarios for the cave area: opening a hidden door, and remarks
 * at spots around a lake. Each method passes a scenario id to
 * DialogRepository.AddStageDialogScenario, then conditional branches built with
 * Condition(...).Then(...), then plain lines. Branches read knowledge flags and the MidgetHand
 * item, and the plain lines or branch lines write those same flags through
 * DialogRepository.Knowledge. So one visit changes which branch applies on the next visit. The
 * methods share no state of their own; all progress lives in the player's knowledge and inventory.
 */
using Assets.CodeBase.StaticData;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Gameplay.Dialogs.StageDialogs;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Builds the hidden door scenario in three stages. A first run plays the search lines and
        /// sets LabDoorFound. A run without the hand after that gives a short reminder. A run with
        /// the hand opens the door and then sets LabDoorOpened.
        /// </summary>
        static void AddOpenSesame(DialogRepository repo)
        {
            // Each condition wraps a lambda, so the flag or inventory check runs when the
            // condition is invoked, not when this object is built. A flag written by an earlier
            // run is therefore seen by later runs.
            var condition = new
            {
                PlayerHasMidgetHand = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
                PlayerHasNoMidgetHand = DialogRepository.Condition(() => !DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
                HiddenDoorOpened = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorOpened),
                LabDoorFound = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorFound)
            };

            // HiddenDoorOpened is listed first, so once the door has been opened that branch
            // matches and ForceEnd is its only line. The hand branch does not also require
            // LabDoorFound, so a player who already carries the hand matches it on a first visit
            // too. The plain lines at the end set LabDoorFound and also add the LabDoorFound
            // choice to Choices.MidgetCaves.
            repo.AddStageDialogScenario(DialogScenarioId.OpenSesame,
                condition.HiddenDoorOpened.Then(() => DialogRepository.ForceEnd),
                condition.LabDoorFound.And(condition.PlayerHasNoMidgetHand).Then(() => new DialogLine[]
                {
                    "imp".Says("Well, we literally need a hand here.", "2_literally_need_hand"),
                    DialogRepository.ShortSilence,
                    "imp".Says("But I suppose those shorties won't lend us one.", "2_wont_share", 4f),
                    DialogRepository.ShortSilence,
                    DialogRepository.ImpSquints(false),
                    "imp".Says("While being, you know... alive.", "2_while_alive"),
                    DialogRepository.ForceEnd
                }),
                condition.PlayerHasMidgetHand.Then(() => new DialogLine[]
                {
                    DialogRepository.HeroMovesForwardFor(2.2f),
                    ScenarioExtensions.DeactivatesPermanently("movementBlock"),
                    DialogRepository.ShortSilence,
                    DialogRepository.ImpSquints(false),
                    "imp".Says("So.. here it goes.", "3_here_goes"),
                    DialogRepository.ImpInteracts(true),
                    "player".LosesItem(ItemPrototypeId.MidgetHand),
                    "player".LosesItem(ItemPrototypeId.MidgetHand),
                    "player".LosesItem(ItemPrototypeId.MidgetHand),
                    "player".LosesItem(ItemPrototypeId.MidgetHand),
                    "player".LosesItem(ItemPrototypeId.MidgetHand),
                    DialogRepository.ShortSilence,
                    "imp".Says("Open Sesame!", "3_open_sesame"),
                    DialogRepository.ShortSilence,
                    DialogRepository.ImpGrowsUp(false),
                    DialogRepository.ShortSilence,
                    DialogRepository.CameraShakes,
                    "hiddenDoor".Opens(),
                    DialogRepository.Silence,
                    DialogRepository.ImpAgrees(false),
                    "imp".Says("Told you.", "3_knew_it", 1.5f),
                    DialogRepository.ShortSilence,
                    DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.LabDoorOpened = true; }),
                    DialogRepository.HeroMovesForwardFor(1.2f),
                    DialogRepository.ForceEnd
                }),
                DialogRepository.ShortSilence,
                DialogRepository.ImpSquints(false),
                "imp".Says("Feels like here should be a hidden... passage. ", "1_hidden_passage", 4f),
                DialogRepository.ShortSilence,
                "imp".Says("Let's take a closer look", "1_closer_look", 4f),
                DialogRepository.HeroMovesForwardFor(2f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpTakes(false),
                "imp".Says("Could it be... between these stones..?", "1_mb_here"),
                DialogRepository.ShortSilence,
                DialogRepository.ImpInteracts(false),
                "imp".Says("No..? Maybe here?", "1_mb_here_2"),
                DialogRepository.ShortSilence,
                DialogRepository.ImpAgrees(false),
                "imp".Says("A-ha! A place for a palm... with five fingers.", "1_here", 5f),
                DialogRepository.ShortSilence,
                "imp".Says("Well, mine lacks one finger for that.", "1_less_fingers", 4f),
                DialogRepository.ShortSilence,
                "imp".Says("No, yours won't do either - the hole is tiny.", "1_you_big", 3f),
                DialogRepository.ShortSilence,
                "imp".Says("It seems we can use a hand here, heh.", "1_could_use_hand", 3f),
                DialogRepository.ShortSilence,
                "imp".Says("But I highly doubt any of those shorties will gladly agree to give us one.", "1_wont_lend", 4f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpSquints(false),
                "imp".Says("While being, you know... alive.", "1_while_alive"),
                DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.LabDoorFound = true; }),
                DialogRepository.Knowledge(x => { x.Choices.MidgetCaves.Add(CodeBase.Data.Knowledge.Choice.LabDoorFound); }),
                DialogRepository.ShortSilence
            );
        }

        /// <summary>
        /// Adds a one-line remark at the lake berserker. Holding the hand selects one line, and
        /// otherwise LabDoorFound selects another.
        /// </summary>
        static void AddCavesLakeBerserker(DialogRepository repo)
        {
            // PlayerHasMidgetHand is listed ahead of LabDoorFound, so a player who has both
            // matches the hand branch first.
            var condition = new
            {
                PlayerHasMidgetHand = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
                LabDoorFound = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorFound),
            };

            // No plain lines follow the two branches. If the player neither holds the hand nor has
            // found the door, the scenario has no lines listed to play.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeBerserker,
                condition.PlayerHasMidgetHand.Then(() => new DialogLine[]
                {
                    "imp".Says("Can somebody even be called a halfling, if they're huge?", "why_midgets_if_huge", 2.5f),
                    DialogRepository.ForceEnd
                }),
                condition.LabDoorFound.Then(() => new DialogLine[]
                {
                    "imp".Says("That was one big-ass halfling, if you ask me.", "giant_midget", 2f),
                })
            );
        }

        /// <summary>
        /// Makes the support beam remarks escalate over repeat visits using two flags. The first
        /// visit plays the plain lines and sets LakeSupportBeamsSeen. The next visit matches
        /// BeamsSeen and sets LakeSupportBeamsSeen2. Later visits match the Seen2 branches.
        /// </summary>
        static void AddCavesLakeSupportBeams(DialogRepository repo)
        {
            // Beams2andHandSeen is the Seen2 flag combined with holding the hand. It is the
            // stricter form of BeamsSeen2, which is why it is listed above it.
            var condition = new
            {
                HasHand = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
                BeamsSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LakeSupportBeamsSeen),
                BeamsSeen2 = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LakeSupportBeamsSeen2),
                Beams2andHandSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LakeSupportBeamsSeen2 && DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
            };

            // The branches run from most to least advanced, so a later flag wins over an earlier
            // one. Example: with both flags set and the hand held, the joking line is chosen
            // instead of "Encouraging you". The BeamsSeen2 branch writes no flag, so it repeats on
            // every visit once reached.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeSupportBeams,
                condition.Beams2andHandSeen.Then(() => new DialogLine[]
                {
                    "imp".Says("Oi, tin-head, I was joking! Don't actually do it!", "3_i_was_joking", 2.5f),
                    DialogRepository.ForceEnd
                }),
                condition.BeamsSeen2.Then(() => new DialogLine[]
                {
                    "imp".Says("Encouraging you to do so, though?", "2_encouraging", 2.1f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Yes.", "2_yes", 0.7f),
                    DialogRepository.ForceEnd
                }),
                condition.BeamsSeen.Then(() => new DialogLine[]
                {
                    "imp".Says("What? No, I certainly don't have an urge to spread chaos and destruction!", "1_cheeky", 3.1f),
                    DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.LakeSupportBeamsSeen2 = true; }),
                    DialogRepository.ForceEnd
                }),
                "imp".Says("If we were to cut these support beams...", "lets_chaos"),
                DialogRepository.ShortSilence,
                "imp".Says("Would this whole floor collapse?", "lets_chaos_2", 1.7f),
                DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.LakeSupportBeamsSeen = true; })
            );
        }

        /// <summary>
        /// Plays a single pun with no conditions. ReleaseHeroMovement comes before the line.
        /// </summary>
        static void AddCavesLakeHandJoke(DialogRepository repo)
        {
            // The first argument after the id is ReleaseHeroMovement. Hero movement is therefore
            // released before the imp speaks.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeHandJoke,
                DialogRepository.ReleaseHeroMovement,
                "imp".Says("This should come in <i>handy</i>!", "hand_pun", 5f),
                DialogRepository.ShortSilence);
        }
        
        /// <summary>
        /// Adds the lake overview. Knowledge of the lab door and whether the lore exchange has been
        /// seen pick one of three short endings. If neither applies, the plain lines play a lore
        /// line and then a player choice.
        /// </summary>
        static void AddCavesLakeOverview(DialogRepository repo)
        {
            // The two combined conditions split LabDoorFound by the lore flag, so each door-found
            // case maps to exactly one branch. Both are checked before the plain LoreSeen branch.
            var condition = new
            {
                LabDoorFound = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorFound),
                LoreSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen),
                LabDoorFoundAndLoreSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorFound && DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen),
                LabDoorFoundAndLoreNotSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.LabDoorFound && !DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen),
            };

            // The plain lines call BlockHeroMovement before offering the choice. Both choice
            // replies set CavesLakeOverviewLoreSeen, so either answer leads to the LoreSeen
            // branches on a later visit. Both branches that need LabDoorFound set
            // CavesLakeOverviewEndSeen, and the LoreSeen-only branch sets nothing.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeOverview,
                condition.LabDoorFoundAndLoreSeen.Then(() => new DialogLine[]
                {
                    "imp".Says("It's just daunting to see this place being so bleak.", "daunting_like_this", 3f),
                    DialogRepository.ShortSilence,
                    DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakeOverviewEndSeen = true; }),
                    DialogRepository.ForceEnd
                }),
                condition.LabDoorFoundAndLoreNotSeen.Then(() => new DialogLine[]
                {
                    "imp".Says("I bet this lake is pure acid, not magic.", "acid_not_magic", 2f),
                    DialogRepository.ShortSilence,
                    DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakeOverviewEndSeen = true; }),
                    DialogRepository.ForceEnd
                }),
                condition.LoreSeen.Then(() => new DialogLine[]
                {
                    "imp".Says("Let's go. New adventure awaits, yadda yadda.", "lets_go", 2f),
                    DialogRepository.ShortSilence,
                    DialogRepository.ForceEnd
                }),
                "imp".Says("You know, many moons ago, this lake here was brimming with magic.", "brimming_magic", 3.8f),
                DialogRepository.ShortSilence,
                DialogRepository.BlockHeroMovement,
                "player".SaysOneOf(
                    "You've been here before?".ToPlayerLine("1_p_been_here", () => new DialogLine[]
                    {
                        DialogRepository.ShortSilence,
                        "imp".Says("Yeah, with...", "1_1_yes_with", 1f),
                        DialogRepository.ShortSilence,
                        "imp".Says("Eh, nevermind.", "1_1_nwm", 0.7f),
                        DialogRepository.ShortSilence,
                        "imp".Says("Let's get going.", "1_1_lets_go", 1.2f),
                        DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen = true; }),
                    }), "...".ToPlayerLine("1_p_silent", () => new DialogLine[]
                    {
                        "imp".Says("Nevermind.", "1_2_nwm", 1f),
                        DialogRepository.ShortSilence,
                        "imp".Says("What's in the past - stays in the past.", "1_2_stays_in_past", 2.1f),
                        DialogRepository.ShortSilence,
                        DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen = true; }),
                    })
                )

            );
        }

        /// <summary>
        /// Records whether the lake checkpoint spot has been reached, and whether it was reached
        /// again while the hand is held.
        /// </summary>
        static void AddCavesLakePlaceCheckpoint(DialogRepository repo)
        {
            // SecondTimeSeen needs both the CavesLakePlaceCheckpointSeen flag and the MidgetHand
            // item. A repeat visit without the hand does not match it.
            var condition = new
            {
                SecondTimeSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.CavesLakePlaceCheckpointSeen && DialogRepository.PlayerHas(ItemPrototypeId.MidgetHand)),
            };

            // The plain line sets CavesLakePlaceCheckpointSeen, which the branch condition reads
            // on a later run. Example: the first visit sets Seen. A second visit with the hand
            // matches the branch and sets CavesLakePlaceCheckpointTwiceSeen.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakePlaceCheckpoint,
                condition.SecondTimeSeen.Then(() => new DialogLine[]
                {
                    DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakePlaceCheckpointTwiceSeen = true; }),
                }),
                DialogRepository.Knowledge(x => { x.Dialogs.MidgetCaves.CavesLakePlaceCheckpointSeen = true; })
            );
        }
    }
}
