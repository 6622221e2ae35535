/*
 * Registers two stage dialog scenarios with a DialogRepository. The lake scenario chooses among
 * four imp lines using flags in Player.Knowledge, and one of those lines sets a flag that changes
 * which condition holds on later runs. The janitor scenario is a fixed sequence: it shows two
 * actors, moves the camera to the janitor, plays his lines, restores the camera and ends with the
 * janitor becoming hostile.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using _ = Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.MidgetCaves
{
    public partial class MidgetCavesMisc
    {
        /// <summary>
        /// Each condition wraps a lambda, so the knowledge flags are read whenever the condition is
        /// checked, not once when this method fills the repository.
        /// </summary>
        private static void AddCavesLakeImpSongs(DialogRepository repo)
        {
            // The conditions overlap. With CavesLakeOverviewEndSeen false, CheckpointSeen true,
            // LoreSeen true and CheckpointTwiceSeen false, both SongMining and SongHum hold.
            // Setting CheckpointTwiceSeen turns SongMining off while SongHum stays on.
            // ImpSorrySeen can hold at the same time as ImpSorry.
            var cond = new
            {
                SongMining = Condition(() => !Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewEndSeen &&
                                             Player.Knowledge.Dialogs.MidgetCaves.CavesLakePlaceCheckpointSeen &&
                                             Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewLoreSeen &&
                                             !Player.Knowledge.Dialogs.MidgetCaves.CavesLakePlaceCheckpointTwiceSeen),
                SongHum = Condition(() => !Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewEndSeen &&
                                          (Player.Knowledge.Dialogs.MidgetCaves.CavesLakePlaceCheckpointTwiceSeen ||
                                           Player.Knowledge.Dialogs.MidgetCaves.CavesLakePlaceCheckpointSeen)),
                ImpSorry = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.CavesLakeOverviewEndSeen),
                ImpSorrySeen = Condition(() => Player.Knowledge.Dialogs.MidgetCaves.CavesImpSorrySeen)
            };

            // Branches are passed from the narrowest condition to the broadest: the short
            // farewell, the apology, the mining song, then humming. The apology branch sets
            // CavesImpSorrySeen, so the ImpSorrySeen condition holds on every later run. Every
            // branch ends with ForceEnd.
            repo.AddStageDialogScenario(DialogScenarioId.CavesLakeImpSongs,
                cond.ImpSorrySeen.Then(() => new[]
                {
                    ScenarioExtensions.Says("imp", "Let's get going.", "lets_go", 1.4f),
                    _.ShortSilence,
                    _.ForceEnd
                }),
                cond.ImpSorry.Then(() => new[]
                {
                    ScenarioExtensions.Says("imp", "It's just...", "its_just", 0.8f),
                    _.ShortSilence,

                    ScenarioExtensions.Says("imp", "I don't like places where there's no magic left.", "dont_like_no_magic", 2),
                    _.Knowledge(x => x.Dialogs.MidgetCaves.CavesImpSorrySeen = true),
                    _.ForceEnd
                }),
                cond.SongMining.Then(() => new[]
                {
                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>Goin' awaaay~</wave>", "mining_away_1_reference", 0.8f),
                    _.ShortSilence,
                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>I don't know where to go~</wave>", "mining_away_2", 0.9f),
                    _.ShortSilence,

                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>But I'm going anywaaaay~</wave>", "mining_away_3", 0.9f),
                    _.ForceEnd
                }),
                cond.SongHum.Then(() => new[]
                {
                    ScenarioExtensions.Says("imp", "<wave a=0.25 f=0.4>*humming*</wave>", "humms", 0.8f),
                    _.ShortSilence,

                    _.ForceEnd
                })
            );
        }

        private static void AddHandJanitor(DialogRepository repo)
        {
            // The camera is focused on the janitor before his lines and restored only after the
            // imp squints. BecomesHostile comes after RestoreCamera, so the janitor turns hostile
            // as the final step, once the camera is back.
            repo.AddStageDialogScenario(DialogScenarioId.HandJanitor,
                _.ShortSilence,
                ScenarioExtensions.Appears("janitor"),
                ScenarioExtensions.Appears("bagOfHands"),

                ScenarioExtensions.GetsCameraFocus("janitor"),
                _.ShortSilence,
                ScenarioExtensions.Says("janitor", "'Safety first' my ass...", "safety_first_my_ass", 2),
                _.ShortSilence,
                ScenarioExtensions.Says("janitor",
                    "With these crapheads we’ll never get past 'zero days since the last incident'!",
                    "zero_days", 3.2f),
                _.ShortSilence,
                ScenarioExtensions.Turns("janitor", _.ToPlayer),
                _.HeroMovesBackFor(1.5f),

                ScenarioExtensions.Says("janitor", "<wave a=0.25 f=0.4>Oh, crap...</wave>", "fuck", 2),
                _.ImpSquints(),
                _.ShortSilence,
                _.RestoreCamera,
                ScenarioExtensions.BecomesHostile("janitor")
            );
        }
    }
}
