/*
 * Builds the dialog scenarios for the raid on the uncle's backyard and registers each one under
 * its DialogScenarioId in a DialogRepository. AddTo is the single entry point, and each private
 * builder passes AddStageDialogScenario an ordered list of lines: speech, silences, object
 * activation, quest steps, knowledge writes, saves and cinematics. The scenarios depend on each
 * other through shared state. NobodyInside activates witchHunterStartDialogZone, the intro records
 * Choice.FirstWitchHunterIntroSeen, the respawn scenario reads that choice and a defeat flag, and
 * the outro sets a flag named FirstWitchhunterStorgzDefeated.
 */
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Data.Knowledge;
using Gameplay.Dialogs.StageDialogs.Models;
using CodeBase.View.UI.Cinematics;
using CodeBase.Gameplay.Quests;
using CodeBase.Data.Knowledge;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.Entitas;

namespace CodeBase.StaticData.Dialogs.Raid {
  /// <summary>
  /// Holds no state; every member is static and only fills the repository passed in.
  /// </summary>
  public class Raid
  {

    /// <summary>
    /// Registers all five raid scenarios on repo. It must be called before any of these scenario
    /// ids is looked up.
    /// </summary>
    public static void AddTo(DialogRepository repo)
    {
      AddUncleBackyardEntranceAlbert(repo);
      AddUncleBackyardNobodyInside(repo);
      AddWitchHunterBossIntro(repo);
      AddWitchHunterBossFightOnRespawn(repo);
      AddWitchHunterBossOutro(repo);
    }

    /// <summary>
    /// Builds the scene where the hero finds Albert dying. It ends by granting the DyingAlbert
    /// achievement and restoring the camera.
    /// </summary>
    private static void AddUncleBackyardEntranceAlbert(DialogRepository repo) {
      // Albert is activated as AlbertDeath and permanently deactivated only after his last line,
      // so his speech comes before the swap. The achievement update is created through Execute, so
      // CreateEntity runs when that line is reached, not at registration. The quest step is set to
      // UnclesTask/FindUncle last, after RestoreCamera.
      repo.AddStageDialogScenario(DialogScenarioId.UncleBackyardEntranceAlbert,
        ScenarioExtensions.GetsCameraFocus("cameraFocus"),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Oh my Dice! Albert!", "1_omg_albert", 1.7f, false),

        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("Albert", "...Ghhhhhh...", "1_ghhhh", 1.5f, false),

        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Hey, talk to me, bud, it's me!", "2_talk_to_me", 1.7f, true),

        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("Albert", "<wiggle a=0.1>Imp... they... I tried... too... many...</wiggle>", "2_failed", 1.9f, true),

        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Sh-h-h, it's okay, bud...", "3_its_okay", 1.1f, false),
        ScenarioExtensions.Says("Albert", "...", "3_silence", 1.5f, true),
        ScenarioExtensions.Activates("AlbertDeath"),
        ScenarioExtensions.DeactivatesPermanently("Albert"),
        ScenarioExtensions.Says("imp", "You did well... my friend.", "4_friend", 1.9f, true),
        DialogRepository.Execute((StageDialogController _) =>
          CreateEntity.AsAchievementUpdate(AchievementTypeId.DyingAlbert, 1)),

        DialogRepository.RestoreCamera,
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.FindUncle)
      );
    }

    /// <summary>
    /// Builds the variant where the backyard is found empty.
    /// </summary>
    private static void AddUncleBackyardNobodyInside(DialogRepository repo) {
      // Like the Albert scenario, this swaps Albert for AlbertDeath, but it does so at the very
      // start with no dialogue. SilenceFor(2f) followed by ShortSilence gives a longer pause after
      // the move. Activating witchHunterStartDialogZone and savePoint opens the way to the boss
      // intro. The NobodyInsideSeen flag is written last.
      repo.AddStageDialogScenario(DialogScenarioId.UncleBackyardNobodyInside,
        ScenarioExtensions.Activates("AlbertDeath"),
        ScenarioExtensions.DeactivatesPermanently("Albert"),
        ScenarioExtensions.Says("imp", "Oi, old fart, where are you?!", "oblivious_1", 1.7f, false),
        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.SilenceFor(2f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Nobody's inside... The place is ransacked too.", "intro_1", 2.5f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Kid, my imp-sense is tingling.", "intro_2", 1.7f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "We need to get out of here. NOW.", "intro_3", 2.1f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Activates("witchHunterStartDialogZone"),
        ScenarioExtensions.Activates("savePoint"),
        DialogRepository.Knowledge(x =>
          x.Dialogs.Raid.NobodyInsideSeen = true)
      );
    }

    /// <summary>
    /// Builds the first meeting with the Witch Hunter. It ends with him hostile and progress saved.
    /// </summary>
    private static void AddWitchHunterBossIntro(DialogRepository repo) {
      // SaysOneOf offers three player replies, each with its own follow-up lines. Each branch is a
      // lambda, so its DialogLine array is only built when that lambda is invoked. All branches
      // then merge into the shared intro lines. AddUnique records FirstWitchHunterIntroSeen
      // without duplicating it if the scene replays. The respawn scenario depends on that choice.
      repo.AddStageDialogScenario(DialogScenarioId.UncleBackyardWitchHunterBossIntro,
        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("witchhunter", "This is a prohibited area. Get lost, kid.", "threat_1", 2.1f, true),

        DialogRepository.ShortSilence,
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("Where's my Uncle?", "1_uncle", () => new DialogLine[] {
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "Oh? You're his nephew.", "1_lore_reply_00", 1.7f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "The Old Hero is seized.", "1_lore_reply_1", 1.5f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "Suspected of conspiring against Igneous Sigil Brotherhood.", "1_lore_reply_2", 2.7f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "...And resisting arrest.", "1_lore_reply_3", 1.7f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("imp", "Bud, this is...", "1_lore_reply_1", 1.2f, true),
            DialogRepository.ShortSilence
          }),
          ScenarioExtensions.ToPlayerLine("Who are you?", "1_name", () => new DialogLine[] {
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "...And you must be his nephew.", "1_name_reply_00", 1.7f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("witchhunter", "The name is...", "1_name_reply_1", 1.1f, true),
            DialogRepository.ShortSilence
          }),
          ScenarioExtensions.ToPlayerLine("...", "1_skip", () => new DialogLine[] {
            ScenarioExtensions.Says("imp", "Bud, we need to...", "1_skip_reply_1", 1.1f, true),
            ScenarioExtensions.Says("witchhunter", "Oh? You are his nephew.", "1_skip_reply_1", 1.9f, true),
            DialogRepository.ShortSilence,
            ScenarioExtensions.Says("imp", "Bud, this is...", "1_skip_reply_2", 1.2f, true)
          })
        ),

        ScenarioExtensions.Says("imp", "...Shtorgz, the Witch Hunter.", "intro_1", 1.7f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("witchhunter", "By the order of Broth... Ah, fuck it. Let's see if you're even worth this bureaucracy.", "intro_1", 2.7f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Kid, I hate to say it, but he's out of our league!", "intro_2", 2.4f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("witchhunter", "At your service. Now shut it, little Imp.", "threat_2", 2.9f, true),
        DialogRepository.ShortSilence,

        DialogRepository.Knowledge(x => x.Choices.Raid.AddUnique(Choice.FirstWitchHunterIntroSeen)),
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatStorgz),
        ScenarioExtensions.BecomesHostile("witchhunter", true),
        DialogRepository.ProgressSavesWithoutPosition
      );
    }

    /// <summary>
    /// Decides what happens at the boss area when the hero respawns. It either does nothing, clears
    /// the boss spawn once Storgz is defeated, or sets up the fight.
    /// </summary>
    private static void AddWitchHunterBossFightOnRespawn(DialogRepository repo) {
      // Each Condition wraps a lambda, so the knowledge flag and the choice list are read when the
      // scenario checks them, not now. Despite its name, notFirstFight is true when
      // FirstWitchHunterIntroSeen has not been recorded. storgzDefeated and firstFight are exact
      // opposites on the same flag.
      var (storgzDefeated, firstFight, notFirstFight) = (
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Raid.FirstWitchhunterStorgzDefeated),
        DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.Raid.FirstWitchhunterStorgzDefeated),
        DialogRepository.Condition(() => !DialogRepository.PlayerChoices.Contain(Choice.FirstWitchHunterIntroSeen)));

      // Entry order matters. If the intro choice is missing, ForceEnd comes first. If the flag is
      // set, bossSpawn is permanently deactivated before ForceEnd. Otherwise
      // witchHunterStartDialogZone is permanently deactivated, and bossSpawn is activated while
      // the flag is still false. Example: the intro has been seen and the flag is false, so the
      // start zone is removed and bossSpawn appears.
      repo.AddStageDialogScenario(DialogScenarioId.UncleBackyardWitchHunterBossFightOnRespawn,
        ScenarioExtensions.Then(notFirstFight, () => new DialogLine[] { DialogRepository.ForceEnd}),
        ScenarioExtensions.Then(storgzDefeated, () => new DialogLine[] {
          ScenarioExtensions.DeactivatesPermanently("bossSpawn"),
          DialogRepository.ForceEnd
        }),
        ScenarioExtensions.DeactivatesPermanently("witchHunterStartDialogZone"),
        ScenarioExtensions.Then(firstFight, () => new DialogLine[] {
          ScenarioExtensions.Activates("bossSpawn")
        })
      );
    }

    /// <summary>
    /// Builds the end of the boss battle, which leads into the crow rescue cinematic.
    /// </summary>
    private static void AddWitchHunterBossOutro(DialogRepository repo) {
      // BattleEnds comes first, then the defeat flag is set through
      // x.Knowledge.DialogKnowledge.Raid and the EscapeStorgz achievement is granted. The pauses
      // use UnscaledSilenceFor. ProgressOverridesAtOldMillStart comes before
      // ProgressSavesWithoutPosition, and the blackout and cinematic follow the save.
      repo.AddStageDialogScenario(DialogScenarioId.UncleBackyardWitchHunterBossOutro,
        DialogRepository.BattleEnds,
        DialogRepository.Knowledge(x => x.Knowledge.DialogKnowledge.Raid.FirstWitchhunterStorgzDefeated = true),
        DialogRepository.Execute((StageDialogController _) =>
          CreateEntity.AsAchievementUpdate(AchievementTypeId.EscapeStorgz, 1)),

        DialogRepository.UnscaledSilenceFor(2f),
        ScenarioExtensions.Says("witchhunter", "Not bad.", "outro_1", 1.7f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("witchhunter", "But I don't have time for this.", "outro_2", 2.5f, true),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("witchhunter", "Let's wrap it up...", "outro_3", 1.7f, true),

        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.EscapeStorgz),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "RAVENS!", "ravens", 1.1f, true),
        ScenarioExtensions.Animates("witchhunter", (int)WitchHunterAnimationId.Cast, false),
        DialogRepository.UnscaledSilenceFor(1.2f),
        DialogRepository.ProgressOverridesAtOldMillStart,
        DialogRepository.ProgressSavesWithoutPosition,
        DialogRepository.BlackoutFor(3f),
        DialogRepository.UnscaledSilenceFor(1.2f),
        DialogRepository.Cinematic(CinematicId.CrowRescue)
      );
    }

  }
}
