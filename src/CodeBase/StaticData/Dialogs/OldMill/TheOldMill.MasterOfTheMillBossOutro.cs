/*
 * Registers two stage dialog scenarios for the old mill boss with the dialog repository. The boss
 * outro first adds one step of progress to the DefeatMiller achievement. It then plays a scripted
 * exchange between "imp" and "masterOfTheMill", changes quest states partway through, activates
 * "portal", and finishes with ProgressSaves and ForceEnd. The respawn scenario reads the player's
 * knowledge and choices to decide how the boss fight area is set up.
 */
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Quests;
using Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using static Assets.CodeBase.StaticData.EntityIds.AchievementTypeId;

namespace CodeBase.StaticData.Dialogs.OldMill {
  public partial class TheOldMill {
    /// <summary>
    /// Each step passed to AddStageDialogScenario is listed in playback order under the
    /// MillMasterOfTheMillBossOutro id.
    /// </summary>
    private static void AddMillMasterOfTheMillBossOutro(DialogRepository repo) {
      // The UnclesTask step change and the three SetQuestComplete calls sit after the "expo_4.1"
      // line and before the remaining dialogue. ProgressSaves and ForceEnd close the list after
      // "portal" is activated.
      repo.AddStageDialogScenario(
        MillMasterOfTheMillBossOutro,
        DialogRepository.Execute(controller =>
          {
            // Runs inside the first Execute step, so the achievement update comes before the
            // ten-unit unscaled silence and before any line is spoken.
            Assets.Entitas.CreateEntity.AsAchievementUpdate(DefeatMiller, 1);
          }),
        DialogRepository.UnscaledSilenceFor(10),

        ScenarioExtensions.Says("imp", "Oi, ready to talk now?", "intro_1", 1.8f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "I'm sorry, my students...", "intro_1", 2f),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("masterOfTheMill", "I failed them. I failed your uncle. I failed you...", "intro_2", 2.6f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Cut it out, old man. We have no time for you meltdown.", "intro_2", 2.8f),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("masterOfTheMill", "You're a rude little scamper. No respect for the elders.", "snark_1", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Well, technically, <i>I'm</i> older than you.", "snark_1", 1.6f),
        ScenarioExtensions.Says("masterOfTheMill", "I'll pretend I didn't hear that. Lad, your Uncle's and my plan didn't work. But it's late for me anyways.", "snark_2", 2.6f),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("masterOfTheMill", "The most important right now is the Arcanum Aracanorum and First Hero's plans for it.", "expo_1", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "He wants to override the whole world, and for that we need 19 parts of the Solution, scattered all over the world.", "expo_2", 2.9f),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("imp", "Oh for Dice's sake, now we have to wander all around the plane to find those?!", "frustrated_1", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "What? No-no-no, it's just for... educational purposes, we've gathered those already.", "expo_3", 2f),
        DialogRepository.ShortSilence,

        ScenarioExtensions.Says("masterOfTheMill", "Actually, my Best Student did... and then he stole it.", "expo_4", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "He's headed for the last piece.", "expo_4.1", 1.7f),

        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.ChaseTheSolution),
        DialogRepository.SetQuestComplete(QuestId.LiarTask),
        DialogRepository.SetQuestComplete(QuestId.LibrariansTask),
        DialogRepository.SetQuestComplete(QuestId.RavensTask),

        ScenarioExtensions.Says("imp", "Urgh, wherever that might be, walking will take so longggg!", "frustrated_2", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "Not at all. This old man here still has some tricks left. Crows will take you there. Go save at least my old friend - your Uncle.", "expo_5", 2.6f),
        ScenarioExtensions.Says("imp", "Not tricks again.", "frustrated_3", 1.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("masterOfTheMill", "Crows will take you there. And you'll be able to save someone else.", "expo_6", 2.4f),
        ScenarioExtensions.Says("masterOfTheMill", "Your Uncle.", "expo_7", 1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Activates("portal"),

        DialogRepository.ProgressSaves,
        DialogRepository.ForceEnd);
    }


    /// <summary>
    /// Covers three cases on respawn: the intro has not been seen, the boss has been defeated, or
    /// the boss is still alive.
    /// </summary>
    private static void AddMillMasterOfTheMillBossFightOnRespawn(DialogRepository repo) {
      // Each condition wraps a lambda, so the knowledge flag and the player choices are read when
      // the condition is checked, not when the scenario is registered. BossNotDefeated is the
      // negation of BossDefeated, so exactly one of the two holds at any check.
      var conditions = (
        BossDefeated: DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.OldMill.MasterOfTheMillDefeated),
        BossNotDefeated: DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.OldMill.MasterOfTheMillDefeated),
        MasterOfTheMillIntroNotSeen: DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(Choice.MasterOfTheMillIntroSeen))
      );

      // The intro check comes first, so if Choice.MasterOfTheMillIntroSeen is absent, the only
      // step given is ForceEnd. Example: intro seen and boss defeated gives
      // DeactivatesPermanently("bossSpawn") followed by ForceEnd. Intro seen and boss alive gives
      // the permanent deactivation of "masterOfTheMillStartDialogZone", then
      // Activates("bossSpawn").
      repo.AddStageDialogScenario(
        MillMasterOfTheMillBossFightOnRespawn,

        conditions.MasterOfTheMillIntroNotSeen
          .Then(() => new[]
          {
            DialogRepository.ForceEnd
          }),

        conditions.BossDefeated
          .Then(() => new[]
          {
            ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
            DialogRepository.ForceEnd
          }),

        ScenarioExtensions.DeactivatesPermanently("masterOfTheMillStartDialogZone"),

        conditions.BossNotDefeated
          .Then(() => new[]
          {
            ScenarioExtensions.Activates("bossSpawn")
          })
      );
    }
    
  }
}
