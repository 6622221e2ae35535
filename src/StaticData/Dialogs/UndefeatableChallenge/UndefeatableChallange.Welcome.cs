/*
 * Registers the welcome scenario that opens the challenge. Mandrik reads out the charges, the imp
 * replies twice, and the scene permanently removes Mandrik and the soffits before a forced end. It
 * has the same shape as the first-level trap scenarios: an ordered DialogLine array passed to
 * AddStageDialogScenario under its DialogScenarioId, called from AddTo.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// Mandrik's animation 1 is started before HeroMovesTo(1), not after it. ImpOu() and
        /// ImpDisagrees() each sit directly before an imp line. Both actors are deactivated
        /// permanently before ForceEnd: Mandrik after his animation 4, and the soffits after
        /// animation 6, as in the trap scenarios.
        /// </summary>
        private static void AddChallengeWelcome(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.ChallengeWelcome, new DialogLine[] 
            {
                ScenarioExtensions.Animates("mandrik", 1),
                DialogRepository.HeroMovesTo(1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("soffits", 2),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("mandrik", "Convict: male, early to late twenties. Charges: acquisition, storage and use of prohibited artifacts.", "welcome", 2.5f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Spree murder of workshop and circus employees.", "welcome_2", 1.1f),
                DialogRepository.ShortSilence,
                DialogRepository.ImpOu(),
                ScenarioExtensions.Says("imp", "Yeah-yeah, tell us something we don't know.", "ooh", 2.5f, false),
                ScenarioExtensions.Says("mandrik", "...Resisting arrest.", "welcome_3", 1.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("soffits", 3),
                
                ScenarioExtensions.Says("mandrik", "I am told you are rather resourceful individuals...", "resourceful", 1.1f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "This would make you quite intriguing participants.", "resourceful_2", 1.5f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Animates("mandrik", 4, true),
                ScenarioExtensions.Animates("soffits", 6),
                DialogRepository.ImpDisagrees(),
                ScenarioExtensions.Says("imp", "That's... promising.", "cheers", 1.2f),
                
                ScenarioExtensions.DeactivatesPermanently("mandrik"),
                ScenarioExtensions.DeactivatesPermanently("soffits"),
                
                DialogRepository.ForceEnd,
            });
        }
    }
}
