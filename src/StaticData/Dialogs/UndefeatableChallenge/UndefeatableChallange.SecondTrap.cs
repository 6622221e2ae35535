/*
 * Registers the entry and mid scenarios for the second trap room of the first challenge level. The
 * entry scenario moves the hero, focuses the camera on focusPoint, plays Mandrik's warning with an
 * imp reaction, clears the soffits and forces an end. The mid scenario is a brief exchange that
 * ends by permanently deactivating Mandrik.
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
        /// SilenceFor(2f) holds the focused view before RestoreCamera. The soffits get animation 6
        /// and are then deactivated permanently, and ForceEnd closes the array. ImpSquints() is
        /// placed between Mandrik's two lines.
        /// </summary>
        private static void AddChallenge1LvlSecondTrap(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlSecondTrap, new DialogLine[] 
            {
                DialogRepository.HeroMovesTo(1),
                ScenarioExtensions.Animates("soffits", 1),
                ScenarioExtensions.Animates("mandrik", 1),
                ScenarioExtensions.GetsCameraFocus("focusPoint"),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("mandrik", "Attempts to look for another exit are futile, believe me.", "one_and_only_1", 1.9f),
                DialogRepository.ImpSquints(),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "...After all, it is <i>my</i> design.", "one_and_only_2", 1.2f),
                ScenarioExtensions.Animates("soffits", 6),
                
                DialogRepository.SilenceFor(2f),
                DialogRepository.RestoreCamera,
                
                ScenarioExtensions.DeactivatesPermanently("soffits"),
                DialogRepository.ForceEnd
            });
        }

        /// <summary>
        /// Starts with Mandrik's animation 1 rather than a hero move, and has no camera steps or
        /// ForceEnd. The animation 4 call ahead of DeactivatesPermanently matches the other Mandrik
        /// exits.
        /// </summary>
        private static void AddChallenge1LvlSecondTrapMid(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlSecondTrapMid, new DialogLine[] 
            {
                ScenarioExtensions.Animates("mandrik", 1),
                ScenarioExtensions.Says("mandrik", "I wonder, how many wounds can you tolerate, before you break down?..", "pshyco_1", 1.5f),
                
                DialogRepository.ImpSquints(),
                ScenarioExtensions.Says("imp", "I'm starting to doubt their \"trials\".", "doubt_1", 1.1f),
                
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("mandrik", 4, true),
                
                ScenarioExtensions.DeactivatesPermanently("mandrik"),
            });
        }
    }
}
