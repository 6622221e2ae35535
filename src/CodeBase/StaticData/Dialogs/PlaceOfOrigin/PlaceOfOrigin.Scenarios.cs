/*
 * Scripts the scene where the party picks a sacrifice for the first puzzle, as lazily yielded
 * DialogLine sequences. The main scenario sets camera focus and plays lines from the imp and the
 * companions. It then offers two player choices, and each option carries a lambda that leads to a
 * follow-up scenario. The second choice routes into one of four outcome methods. Each outcome
 * plays its farewell lines and then the same closing steps: blackout, permanent deactivation of
 * the chosen companion, Sun or Moon stage insert, knowledge and quest writes, save, camera restore
 * and forced end. The methods share no fields, and progress is recorded only through the yielded
 * Knowledge and SetQuestStep steps.
 */
using System.Collections.Generic;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge.Dungeons.PlaceOfOrigin;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;

namespace CodeBase.StaticData.Dialogs.PlaceOfOrigin
{
    public partial class PlaceOfOrigin
    {
        /// <summary>
        /// As an iterator, this body does not run until the consumer enumerates it, and each yield
        /// pauses there, so yield order is playback order.
        /// </summary>
        private static IEnumerable<DialogLine> Scenario_FirstPuzzle_SacrificeChosen()
        {
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusCenter");
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.HeroMovesTo();
            yield return DialogRepository.ShortSilence;
            // The third argument is a key that is not unique per line: "take_me" is reused by
            // apprentice, uncle and storgz, so it only distinguishes lines together with the
            // speaker id.
            yield return ScenarioExtensions.Says("imp", "...Tell them.", "tell_them", 2);
            yield return DialogRepository.ShortSilence;
            // Each option wraps its follow-up scenario in a lambda, so that sequence is not even
            // created unless the lambda is invoked.
            yield return ScenarioExtensions.SaysOneOf(
                "player",
                ScenarioExtensions.ToPlayerLine("In that room... it needs a sacrifice. I have no right to ask you, but I do. To make an ultimate deed.", "1_ultimate_sacrifice", () => Scenario_FirstPuzzle_SacrificeChosen_UltimateSacrificeSaid()),
                ScenarioExtensions.ToPlayerLine("We need a sacrifice in that room, and one of you needs to help me and volunteer.", "2_im_a_hero", () => Scenario_FirstPuzzle_SacrificeChosen_ImAHeroSaid()));
            yield return ScenarioExtensions.Says("imp", "I'm sorry, I can't find any other way.", "1_no_other_way", 1.8f);
            yield return DialogRepository.ShortSilence;
            // Focus goes right before the apprentice speaks, left before uncle and storgz, and
            // back to center for the imp, pairing each camera key with the speakers that follow
            // it.
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusRight");
            yield return ScenarioExtensions.Says("apprentice", "To right the countless wrongs I've done, I will do it.", "take_me", 3);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("apprentice", "This is how I save the world.", "save_the_World", 2.1f);
            yield return DialogRepository.ShortSilence;
            // The extra sequence is gated on If.TormentressSaved and passed as a method group
            // rather than a lambda; it sits between the apprentice's and the uncle's lines.
            yield return ScenarioExtensions.Then(If.TormentressSaved, Scenario_FirstPuzzle_SacrificeChosen_ApprenticeGoes_TormentressSaved);

            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusLeft");
            yield return ScenarioExtensions.Says("uncle", "You eejits! This is what Heroes should do!", "take_me", 2);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("uncle", "Especially the old ones!", "old_ones", 1.3f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("uncle", "Leave me and go end the bastard!", "go_finish", 1.9f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("storgz", "That screwhead needs to pay.", "take_me", 2.8f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("storgz", "I'm the one going.", "i_am_the_one", 2.8f);

            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusCenter");
            yield return ScenarioExtensions.Says("imp", "Aww, aren't you a suicidal bunch?", "awww", 1.8f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("imp", "...The choice is yours, who should go?", "choice", 2.4f);
            yield return DialogRepository.ShortSilence;
            // The second choice is the last statement, so whichever option is taken, any further
            // steps come from that option's own scenario. The third entry goes through Then with
            // If.TormentressSaved instead of being a plain PlayerLine, so the captain option is
            // tied to that flag.
            yield return ScenarioExtensions.SaysOneOf(
                "player",
                ScenarioExtensions.ToPlayerLine("The Best Apprentice", "apprentice_goes", () => Scenario_FirstPuzzle_SacrificeChosen_SaveOthers()),
                ScenarioExtensions.ToPlayerLine("The Witchhunter", "storgz_goes", () => Scenario_FirstPuzzle_SacrificeChosen_SaveStorgz()),
                ScenarioExtensions.Then(If.TormentressSaved, () => Scenario_FirstPuzzle_SacrificeChosen_SaveVerzilla()),
                ScenarioExtensions.ToPlayerLine("My Uncle", "uncle_goes", () => Scenario_FirstPuzzle_SacrificeChosen_SaveUncle())
            );
        }

        /// <summary>
        /// Outcome for the "The Best Apprentice" option, despite the method name. It deactivates
        /// the "apprentice" id and sets ApprenticeDown.
        /// </summary>
        private static IEnumerable<DialogLine> Scenario_FirstPuzzle_SacrificeChosen_SaveOthers()
        {
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusRight");
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("apprentice", "I told you it was the right choice!", "a_take_me_1", 1.5f);
            yield return DialogRepository.ShortSilence;
            // The array is built in one go only when the lambda runs, and it is not lazy like an
            // iterator. The key "a_take_me_1" here appears under both tormentress and apprentice.
            yield return ScenarioExtensions.Then(If.TormentressSaved, () => new[]
            {
                ScenarioExtensions.Says("tormentress", "But...", "a_take_me_1", 0.8f),
                ScenarioExtensions.Says("apprentice", "No. My beloved, for once, listen to me.", "a_take_me_2", 2.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "Let me at least once be your hero.", "a_take_me_3", 2.9f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("tormentress", "Stubborn idiot.", "a_take_me_2", 0.9f),
                ScenarioExtensions.Says("tormentress", "I love you.", "a_take_me_3", 1.2f),
                DialogRepository.ShortSilence,
                ScenarioExtensions.Says("apprentice", "I'm ready. Let's go.", "a_take_me_4", 1.9f),
                DialogRepository.ShortSilence
            });
            // From the blackout onward, this closing sequence is identical across all four
            // outcomes apart from the deactivated id and the Down flag, so a change to it must be
            // copied to each outcome.
            yield return DialogRepository.Blackout;
            yield return ScenarioExtensions.DeactivatesPermanently("apprentice");
            // The Sun and Moon inserts are two independent conditional steps rather than an
            // if/else. Which stage, if any, is inserted depends on how If.FirstPuzzleIsSun and
            // If.FirstPuzzleIsMoon evaluate.
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsSun, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneStage.Make)
            });
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsMoon, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneMoonStage.Make)
            });
            // Every outcome writes the same stage value, so FirstPuzzleStage alone cannot tell
            // which companion went. Only the separate Down flag written next records that.
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSacrificeChosen);
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.ApprenticeDown = true);
            yield return DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.FindTheWayToTheDice2);
            // Saving comes after the knowledge and quest-step writes, so a save taken here sees
            // the new stage, flag and quest step.
            yield return DialogRepository.ProgressSaves;
            yield return DialogRepository.RestoreCamera;
            yield return DialogRepository.ShortSilence;
            // ForceEnd is always the final step of each outcome, after the camera has been
            // restored.
            yield return DialogRepository.ForceEnd;
        }

        /// <summary>
        /// Outcome for the "The Witchhunter" option. It has a single farewell line, then
        /// deactivates "storgz" and sets StorgzDown.
        /// </summary>
        private static IEnumerable<DialogLine> Scenario_FirstPuzzle_SacrificeChosen_SaveStorgz()
        {
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusLeft");
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("storgz", "You, kid... Do the right thing.", "s_take_me_1", 1.8f);
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.Blackout;
            yield return ScenarioExtensions.DeactivatesPermanently("storgz");
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsSun, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneStage.Make)
            });
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsMoon, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneMoonStage.Make)
            });
            // Same stage value as the other outcomes; StorgzDown on the next line is what
            // distinguishes this path.
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSacrificeChosen);
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.StorgzDown = true);
            yield return DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.FindTheWayToTheDice2);
            yield return DialogRepository.ProgressSaves;
            yield return DialogRepository.RestoreCamera;
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.ForceEnd;
        }

        /// <summary>
        /// Returns a PlayerLine instead of a sequence so that it can stand in SaysOneOf's option
        /// list behind the TormentressSaved check. The option is built only when that Then's lambda
        /// runs.
        /// </summary>
        private static PlayerLine Scenario_FirstPuzzle_SacrificeChosen_SaveVerzilla()
        {
            return ScenarioExtensions.ToPlayerLine("The Captain", "verzilla_goes", () => Scenario_FirstPuzzle_SacrificeChosen_SaveVerzillaPlayerSaid());
        }

        /// <summary>
        /// Outcome for "The Captain". It acts on the "tormentress" id and the TormentressDown flag,
        /// not on a "verzilla" id.
        /// </summary>
        private static IEnumerable<DialogLine> Scenario_FirstPuzzle_SacrificeChosen_SaveVerzillaPlayerSaid()
        {
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusRight");
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("apprentice", "No! Please, don't do it!", "v_take_me_1", 1.5f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("tormentress", "Hush, you. I'm dead anyway, and dead shouldn't come back. Just...", "v_take_me_1", 2.9f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("tormentress", "...survive, okay?", "v_take_me_2", 1.5f); 
            yield return DialogRepository.ShortSilence;
            // The only Says calls here with a fifth argument are this one and the imp's line in
            // the uncle outcome, and both pass false. Neither is followed by ShortSilence, so the
            // next line comes straight after.
            yield return ScenarioExtensions.Says("apprentice", "My lo...", "v_take_me_2", 0.9f, false);
            yield return ScenarioExtensions.Says("tormentress", "...Shut up. Let's do this already.", "v_take_me_3", 1.9f);
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.Blackout;
            // The deactivated id matches the speaker of the farewell lines above, which is
            // "tormentress".
            yield return ScenarioExtensions.DeactivatesPermanently("tormentress");
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsSun, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneStage.Make)
            });
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsMoon, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneMoonStage.Make)
            });
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSacrificeChosen);
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.TormentressDown = true);
            yield return DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.FindTheWayToTheDice2);
            yield return DialogRepository.ProgressSaves;
            yield return DialogRepository.RestoreCamera;
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.ForceEnd;
        }

        /// <summary>
        /// Outcome for "My Uncle". It is the only outcome that yields ImpOu and ImpDisagrees,
        /// placed around the uncle's lines.
        /// </summary>
        private static IEnumerable<DialogLine> Scenario_FirstPuzzle_SacrificeChosen_SaveUncle()
        {
            yield return ScenarioExtensions.GetsCameraFocus("cameraFocusLeft");
            yield return DialogRepository.ShortSilence;
            // Like the Says call below it, ImpOu gets false as its argument here.
            yield return DialogRepository.ImpOu(false);
            yield return ScenarioExtensions.Says("imp", "Wha...", "u_take_me_1", 0.9f, false);
            yield return ScenarioExtensions.Says("uncle", "Thank you for letting your old man be a Hero once again.", "u_take_me_1", 3.2f);
            yield return DialogRepository.ShortSilence;
            yield return ScenarioExtensions.Says("uncle", "And... I'm proud of you, my boy.", "u_take_me_2", 1.9f);
            yield return DialogRepository.ImpDisagrees(false);
            yield return DialogRepository.ShortSilence;
            yield return DialogRepository.Blackout;
            // The id deactivated here must stay consistent with UncleDown written below, as in the
            // other outcomes.
            yield return ScenarioExtensions.DeactivatesPermanently("uncle");
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsSun, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneStage.Make)
            });
            yield return ScenarioExtensions.Then(If.FirstPuzzleIsMoon, () => new[]
            {
                DialogRepository.Insert(SettingUpFirstPuzzle.StargazerOneMoonStage.Make)
            });
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.FirstPuzzleStage = TheOriginFirstPuzzleStage.FirstPuzzleSacrificeChosen);
            // UncleDown is the only part of this outcome's knowledge writes that differs from the
            // other three outcomes.
            yield return DialogRepository.Knowledge(x => x.Dialogs.PlaceOfOrigin.UncleDown = true);
            yield return DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.FindTheWayToTheDice2);
            yield return DialogRepository.ProgressSaves;
            yield return DialogRepository.RestoreCamera;
            yield return DialogRepository.ShortSilence;
            // Ends this outcome like the others, after the save and the camera restore.
            yield return DialogRepository.ForceEnd;
        }
    }
}
