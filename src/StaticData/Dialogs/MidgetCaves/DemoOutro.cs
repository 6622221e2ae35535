/*
 * Registers the demo-ending stage scenario in the dialog repository. Once the caves boss is
 * defeated, it removes the boss spawn and walks the hero forward. It then moves the uncle's task
 * to the wishlist step and swaps the room props to a ruined state under soft earthquake shaking.
 * Finally it opens the wishlist window and makes the player invulnerable before ending.
 */
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using CodeBase.Gameplay.Quests;

namespace StaticData.Dialogs.MidgetCaves
{
    public class DemoOutro
    {
        public static void AddTo(DialogRepository repo)
        {
            // The condition step comes first in the list, so if the boss is still alive the
            // scenario force-ends before any later step changes props, quests or the player.
            var bossNotDefeated = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.MidgetCaves.BossDefeated);

            repo.AddStageDialogScenario(
                DialogScenarioId.DemoOutro,
                bossNotDefeated.Then(()=> new[]{DialogRepository.ForceEnd}),
                "bossSpawn".DeactivatesPermanently(),
                DialogRepository.UnskippableSilenceFor(11.2f),
                DialogRepository.HeroMovesTo(1),
                DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.Wishlist),
                DialogRepository.UnskippableSilenceFor(3.0f),
                "RoomSoundChangedAfterMorzokDies".Activates(),
                "normalDoor".DeactivatesPermanently(),
                "cagesOk".DeactivatesPermanently(),
                "cagesMess".Activates(),
                DialogRepository.CameraStartsConstantShaking(ConstantShakingPreset.EarthquakeSoft),
                DialogRepository.UnskippableSilenceFor(3.0f),
                DialogRepository.OpenWindow(CodeBase.View.UI.WindowService.WindowTypeId.Wishlist),
                DialogRepository.Execute(c=> DialogRepository.Player.State.AddInvulnerable()),
                DialogRepository.ForceEnd
            );
        }
    }
}
