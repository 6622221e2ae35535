/*
 * Defines the three scenarios around the rat fight in the first challenge level. The opening
 * scenario stages the trial, activates monsterCrate and ratSpawners, and makes invisibleDummy
 * hostile. The middle scenario stops the spawners, saves progress and plays a longer exchange. The
 * solved scenario stops the spawners and removes Mandrik. The middle and solved scenarios both
 * permanently deactivate ratSpawners, so the spawners end up off in either one. All three are
 * registered through AddStageDialogScenario with their own DialogScenarioId and are called from
 * AddTo.
 */
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using View.Components;

namespace StaticData.Dialogs.UndefeatableChallenge
{
    public partial class UndefeatableChallenge
    {
        /// <summary>
        /// monsterCrate is activated as the very first entry, ahead of HeroMovesTo. That way it is
        /// already active when the later EntersAnimationState and Animates calls target it. Near
        /// the end, three UnskippableSilenceFor(2) pauses separate the crate opening, the
        /// activation of ratSpawners and the hostile switch on invisibleDummy.
        /// </summary>
        private static void AddChallenge1LvlMonsters(DialogRepository repo)
        {
            // The camera is restored only after invisibleDummy turns hostile. The last entry does
            // not permanently deactivate monsterCrate the way the soffits are handled; it enables
            // the crate's SelfDeactivate component instead.
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlMonsters, new DialogLine[] 
            {
                ScenarioExtensions.Activates("monsterCrate"),
                
                DialogRepository.HeroMovesTo(1),
                ScenarioExtensions.Animates("soffits", 3),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.GetsCameraFocus("cameraFocus"),
                ScenarioExtensions.Animates("mandrik", 1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Initiate...", "witness", 1.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "The infamous...", "infamous", 0.9f),
                ScenarioExtensions.Animates("mandrik", 5, true),
                ScenarioExtensions.Animates("mandrik", 6),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Shouts("mandrik", "DEVOUR TRIAL!", "trial", 1.2f),
                ScenarioExtensions.Animates("soffits", 6),
                
                ScenarioExtensions.Animates("mandrik", 7, true),
                ScenarioExtensions.Animates("mandrik", 1),
                
                DialogRepository.UnskippableSilenceFor(2),
                ScenarioExtensions.DeactivatesPermanently("soffits"),
                ScenarioExtensions.EntersAnimationState("monsterCrate", 1),
                ScenarioExtensions.Animates("monsterCrate", 1, true),
                ScenarioExtensions.Says("mandrik", "How does it feel, to be eaten alive, piece by piece?", "crazed_talk_1", 3.9f, false),
                DialogRepository.UnskippableSilenceFor(2),
                ScenarioExtensions.Activates("ratSpawners"),
                DialogRepository.UnskippableSilenceFor(2),
                ScenarioExtensions.BecomesHostile("invisibleDummy", false),
                
                DialogRepository.RestoreCamera,
                ScenarioExtensions.ActivatesComponent<SelfDeactivate>("monsterCrate"),
            });
        }
        
        /// <summary>
        /// ratSpawners are deactivated and ProgressSaves runs before any camera move or line, so
        /// the save happens with the spawners already stopped. The camera then goes from
        /// focusPoint1 to focusPoint2 and back to focusPoint1 before it is restored. The two
        /// ShortSilence entries in a row after the imp's first line double that pause. At the end,
        /// BecomesHostile on invisibleDummy is issued again with the same false argument as in the
        /// opening scenario.
        /// </summary>
        private static void AddChallenge1LvlMonstersMiddle(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlMonstersMiddle, new DialogLine[] 
            {
                ScenarioExtensions.DeactivatesPermanently("ratSpawners"),
                DialogRepository.ProgressSaves,
                ScenarioExtensions.GetsCameraFocus("focusPoint1"),
                
                ScenarioExtensions.Says("mandrik", "You, my friend, are one lucky bastard!", "crazed_talk_1", 1.1f, true, Speech.SoundType.Custom1),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "Took me weeks to finish this one!", "crazed_talk_4", 1.7f, true, Speech.SoundType.Custom1),
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("imp", "Oh. My. Dice.", "doubt_1", 1.1f),
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                
                ScenarioExtensions.Says("mandrik", "And next part is called...", "reference_1", 4.2f),
                ScenarioExtensions.Animates("mandrik", 5, true),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "\"I'd really like to make it out of this room alive\"!", "reference_2", 4.2f),
                ScenarioExtensions.GetsCameraFocus("focusPoint2"),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("mandrik", "I know. It's a temp title.", "reference_3", 1.1f, true ,Speech.SoundType.Custom1),
                ScenarioExtensions.GetsCameraFocus("focusPoint1"),
                
                DialogRepository.RestoreCamera,
                
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("imp", "Just get rid of... those.", "kill", 1.3f),
                ScenarioExtensions.Animates("mandrik", 7, true),
                ScenarioExtensions.Animates("mandrik", 1),
                
                ScenarioExtensions.BecomesHostile("invisibleDummy", false),
            });
        }
        
        /// <summary>
        /// Deactivates ratSpawners just as the middle scenario does, then removes Mandrik with the
        /// same animation 4 exit used by the other scenarios that end with him.
        /// </summary>
        private static void AddChallenge1LvlMonstersSolved(DialogRepository repo)
        {
            repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlMonstersSolved, new DialogLine[] 
            {
                ScenarioExtensions.DeactivatesPermanently("ratSpawners"),
                ScenarioExtensions.Animates("mandrik", 4, true),
                
                ScenarioExtensions.DeactivatesPermanently("mandrik"),
            });
        }
    }
}
