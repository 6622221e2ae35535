/*
 * Registers the OverchargedBerserks break-in scenario, which is gated on whether the player's
 * recorded choices contain BerserksOvercharged. The check is wrapped in a condition, and the
 * scene's lines are handed to the condition's Then as a factory lambda. The scene focuses the
 * camera and shakes it while wall-break audio plays and four crack objects appear and animate. It
 * then blacks out, removes the cracks and reveals the breach and the berserk lead. It ends with a
 * roar, an imp remark, deactivation of the dialog enter zone and the lead turning hostile.
 */
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.IconsData;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using Gameplay.Behaviour.Character;
using Gameplay.Dialogs.StageDialogs;

namespace Assets.CodeBase.StaticData.Dialogs.MidgetCaves
{
    public class OverchargedBerserks
    {
        public static void AddTo(DialogRepository repo)
        {
            // The lambda reads PlayerChoices each time it is invoked rather than once when AddTo
            // runs. A choice recorded after registration therefore still affects the outcome.
            var condition = DialogRepository
                .Condition(() => DialogRepository.PlayerChoices.Contain(Choice.BerserksOvercharged));

            // Because the lines come from a lambda, a new array is built on every call instead of
            // once at registration. Order carries the scene's logic. The cracks are permanently
            // deactivated, and the "wallbreak" and "wallbreakExit" objects appear, only after
            // BlackoutFor(2). The lead turns toward the player before roaring.
            // DeactivateDialogEnterZone precedes BecomesHostile, so hostility is the final step.
            repo.AddStageDialogScenario(
                DialogScenarioId.OverchargedBerserksBreakIn,
                condition.Then(
                    () => new DialogLine[]
                    {
                        "wallbreakCameraFocus".GetsCameraFocus(),
                        DialogRepository.ShortSilence,
                        DialogRepository.CameraShakes,
                        "wallbreak".PlaysAudio("wall_break_1"),
                        DialogRepository.Silence,
                        DialogRepository.CameraShakes,
                        "wallbreak".PlaysAudio("wall_break_2"),
                        "crack1".Appears(),
                        "crack1".AnimatesSprites(0),
                        DialogRepository.Silence,
                        DialogRepository.CameraShakes,
                        DialogRepository.ShortSilence,
                        "crack2".Appears(),
                        "crack2".AnimatesSprites(0),
                        DialogRepository.CameraShakes,
                        DialogRepository.ShortSilence,
                        DialogRepository.CameraShakes,
                        "crack3".Appears(),
                        "crack2".AnimatesSprites(0),
                        "crack3".AnimatesSprites(0),
                        "crack3".AnimatesSprites(1),
                        DialogRepository.ShortSilence,
                        DialogRepository.CameraShakes,
                        "crack4".Appears(),
                        "crack3".AnimatesSprites(0),
                        "crack3".AnimatesSprites(1),
                        "crack4".AnimatesSprites(0),
                        "crack4".AnimatesSprites(1),
                        DialogRepository.Silence,
                        DialogRepository.SilenceFor(0.2f),
                        DialogRepository.CameraShakes,
                        "wallbreak".PlaysAudio("wall_break_3"),
                        DialogRepository.CameraShakes,
                        "crack2".AnimatesSprites(0),
                        "crack3".AnimatesSprites(1),
                        "crack4".AnimatesSprites(0),
                        DialogRepository.SilenceFor(2f),
                        DialogRepository.CameraShakes,
                        "crack1".AnimatesSprites(0),
                        "crack3".AnimatesSprites(0),
                        "crack3".AnimatesSprites(1),
                        DialogRepository.BlackoutFor(2),
                        "crack1".DeactivatesPermanently(),
                        "crack2".DeactivatesPermanently(),
                        "crack3".DeactivatesPermanently(),
                        "crack4".DeactivatesPermanently(),
                        "wallbreak".Appears(),
                        "wallbreakExit".Appears(),
                        "berserkLead".Appears(),
                        "berserkLead".Turns(DialogRepository.ToPlayer),
                        DialogRepository.Silence,
                        "berserkLead".Shouts("RHHAARHHHH!!!", "roar", 2),
                        "berserkLead".Animates(1),
                        DialogRepository.ShortSilence,
                        DialogRepository.ImpOu(true),
                        DialogRepository.RestoreCamera,
                        DialogRepository.ShortSilence,
                        DialogRepository.ImpSquints(false),
                        "imp".Says("Well... every plan has repercussions, right?", "repercussions", 3f),
                        DialogRepository.ShortSilence,
                        DialogRepository.ShortSilence,
                        DialogRepository.DeactivateDialogEnterZone,
                        "berserkLead".BecomesHostile()
                    }
                )
            );
        }
    }
}
