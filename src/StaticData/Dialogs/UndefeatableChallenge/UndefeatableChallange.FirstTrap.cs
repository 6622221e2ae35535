/*
 * Registers the two stage dialog scenarios for the first trap room of the first challenge level.
 * Each one is an ordered DialogLine array passed to DialogRepository.AddStageDialogScenario under
 * its own DialogScenarioId. The entry scenario moves the hero, focuses the camera, plays Mandrik's
 * announcement and the imp's hint, then removes its props and forces an end. The mid scenario is a
 * short exchange that ends by removing Mandrik. Both methods are private, and AddTo in the main
 * part of this partial class calls both.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// The camera focus on focusPoint1 is undone by RestoreCamera before the imp's closing
        /// hint. The soffits get animation 6 just before DeactivatesPermanently, which is the same
        /// pattern the second-trap, monsters and welcome scenarios use. ForceEnd is the final
        /// entry.
        /// </summary>
        private static void AddChallenge1LvlFirstTrap(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlFirstTrap, new DialogLine[] 
            {
                DialogRepository.HeroMovesTo(1),
                
                ScenarioExtensions.Animates("soffits", 4, true),
                DialogRepository.ShortSilence,
                ScenarioExtensions.GetsCameraFocus("focusPoint1"),
                
                ScenarioExtensions.Animates("soffits", 2),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Animates("mandrik", 1),
                
                ScenarioExtensions.Says("mandrik", "I'm interested in how long will you subsist.", "welcome_1", 1.1f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("mandrik", "Merely because it's my task to increase efficiency of purging the likes of you.", "welcome_2", 2.9f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("imp", "The likes of us?..", "wtf", 1f, false),
                
                ScenarioExtensions.Says("mandrik", "The First Test...", "first_test_1", 1f),
                ScenarioExtensions.Animates("soffits", 3),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Primary cognitive function.", "first_test_2", 1.2f),
                ScenarioExtensions.Says("mandrik", "Don't hold back.", "good_luck", 1.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Animates("soffits", 6),
                
                DialogRepository.RestoreCamera,
                
                ScenarioExtensions.Says("imp", "Psst, bud, look for a hidden monster, or ambush, or... something misleading!", "fancy_trap", 2.8f),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.DeactivatesPermanently("soffits"),
                DialogRepository.ForceEnd,
            });
        }

        /// <summary>
        /// Unlike the entry scenario, this one neither moves the hero nor changes the camera, and
        /// it has no ForceEnd. Both Mandrik lines pass Speech.SoundType.Custom1. The closing
        /// Animates("mandrik", 4, true) before DeactivatesPermanently("mandrik") matches how the
        /// welcome, second-trap-mid and monsters-solved scenarios remove him.
        /// </summary>
        private static void AddChallenge1LvlFirstTrapMid(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlFirstTrapMid, new DialogLine[] 
            {
                ScenarioExtensions.Says("mandrik", "Reaction atypical.", "unique_1", 1.1f, true, Speech.SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Subject exhibits no sign of discouragement facing imminent demise.", "unique_2", 2.4f, true, Speech.SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Stay sharp. I'm sure they want us to let our guard down.", "its_a_trap", 2.2f),
                ScenarioExtensions.Animates("mandrik", 4, true),
                
                ScenarioExtensions.DeactivatesPermanently("mandrik"),
            });
        }
    }
}
