/*
 * Registers the short grate scenario: hero movement is released, then the imp comments on the
 * grate.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        private static void AddChallenge1LvlGrate(DialogRepository repo)
        {
            // ReleaseHeroMovement is listed before the imp's line rather than after it.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlGrate, new DialogLine[]
            {
                DialogRepository.ReleaseHeroMovement,
                ScenarioExtensions.Says("imp", "Who... who builds a grate this wide?!", "grate", 1.2f),
            });
        }
    }
}
