/*
 * Registers the scripted dialog scenarios for one challenge area: a sewer chase cutscene, a toilet
 * interaction with two choices, survivor taunts, two diary pickups, short lore remarks, and the
 * paper dragon boss intro. Each private static method takes the shared DialogRepository and calls
 * AddStageDialogScenario exactly once, with a DialogScenarioId and the steps in playback order.
 * Some steps only talk or pause. Others write player knowledge, update quest steps, give items or
 * toggle scene components. Some later scenarios read that state, for example the diary scenarios
 * stop early when the item is already owned.
 */
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.Entitas;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.BehaviourModules.Objects.Switches;
using CodeBase.Gameplay.Quests;
using Data.Knowledge;

namespace StaticData.Dialogs.UndefeatableChallenge
{
  public partial class UndefeatableChallenge
  {
    /// <summary>
    /// Builds the cutscene where the survivor springs a trap on mandrik; the camera is focused on
    /// "cameraFocus" first and restored as the very last step, so everything between plays under
    /// the cutscene camera.
    /// </summary>
    private static void AddChallengeSewerChase(DialogRepository repo)
    {
      var conditions = new
      {
        SewerChaseSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.SewerChaseSeen)
      };

      // The trap switch component is activated between survivor animations 3 and 5 and deactivated
      // only after mandrik's second scream, so the scream plays while the switch is still on;
      // SewerChaseSeen is set after that deactivation, so it is recorded only once the sequence
      // has run past the trap.
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeSewerChase,
        ScenarioExtensions.GetsCameraFocus("cameraFocus"),
        DialogRepository.UnskippableSilence,
        ScenarioExtensions.Shouts("mandrik", "*Mhhmh! Gmh-mm!!", "screams_1", 2.8f, false),
        DialogRepository.ShortSilence,
        DialogRepository.ShortSilence,
        ScenarioExtensions.Shouts("survivor", "<wiggle a=0.3>MY BROTHER! AND YOU!</wiggle>",
          "shutup_mandrik", 1.6f, true, Speech.SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOU'LL GET WHAT YOU DESERVE!</wiggle>",
          "deserve_mandrik", 1.9f, true, Speech.SoundType.Default),
        DialogRepository.ShortSilence,
        ScenarioExtensions.PlaysAudio("survCustomAudio", "voice_survivorLaugh_rnd03"),
        ScenarioExtensions.Animates("survivor", 3),
        DialogRepository.UnscaledShortSilence,
        ScenarioExtensions.ActivatesComponent<ToggleSwitchOnEnable>("trapSwitch"),
        DialogRepository.UnscaledShortSilence,
        ScenarioExtensions.Animates("survivor", 5),
        DialogRepository.UnscaledSilenceFor(0.1f),
        ScenarioExtensions.EntersAnimationState("survivor", 1),
        ScenarioExtensions.ActivatesComponent<View.Components.SelfDeactivate>("survivor"),
        ScenarioExtensions.Shouts("mandrik", "AHHHHHH!", "screams_2", 0.8f),
        ScenarioExtensions.DeactivatesComponent<ToggleSwitchOnEnable>("trapSwitch"),
        DialogRepository.UnscaledShortSilence,
        DialogRepository.Knowledge(x => x.Knowledge.DialogKnowledge.UndefeatableChallenge.SewerChaseSeen = true),
        DialogRepository.RestoreCamera);
    }

    /// <summary>
    /// Uses SaysOneOf to offer the player two lines, "flushed" and "left_untouched", each paired
    /// with a factory that returns the follow-up steps for that choice; both branches release hero
    /// movement as their first step, then continue with a short silence and their own imp reaction.
    /// </summary>
    private static void AddChallengeToilet(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeToilet,
        ScenarioExtensions.Says("imp", "Don’t touch that!", "imp_disapproves", 1.3f),
        ScenarioExtensions.SaysOneOf("player",
          ScenarioExtensions.ToPlayerLine("*Flush*", "flushed",
            () => new[]
            {
              DialogRepository.ReleaseHeroMovement,
              DialogRepository.ShortSilence,
              ScenarioExtensions.Says("toilet", "whushshsh grrggl thud thud thud", "toilet_happy", 1.5f),
              ScenarioExtensions.Says("imp", "Ew! When will you learn not to touch everything you see?", "imp_ews", 2.5f)
            }),
          ScenarioExtensions.ToPlayerLine("*Leave it*", "left_untouched",
            () => new[]
            {
              DialogRepository.ReleaseHeroMovement,
              DialogRepository.ShortSilence,
              ScenarioExtensions.Says("imp", "Phew! I thought you were about to use that. Good boy.", "imp_good_boy", 2.2f)
            })));

    /// <summary>
    /// A linear monologue with no state changes, so replaying it has no side effects beyond the
    /// spoken lines.
    /// </summary>
    private static void AddChallengeToilet2(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeToilet2,
        ScenarioExtensions.Says("imp", "That. Is. Disgusting.", "imp_disgusted", 1.3f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "I'd like to say that your weapons now deal bonus shit damage.", "imp_would_say", 2.1f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "But the only real damage you did was to my sense of decency.", "imp_not_true", 2.3f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "...Why are you like this?..", "imp_pondering_his_life_choices", 1.3f));

    /// <summary>
    /// After three survivor taunts and the imp's question, the last step moves the SurvivorTruth
    /// quest to FindOutTheTruthAboutSurvivor; the quest update happens only if playback reaches the
    /// end of the lines.
    /// </summary>
    private static void AddChallengeSurvivorCries1(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeSurvivorCries1,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>I’LL GET TO YOU, SOONER OR LATER!</wiggle>", "get_you_soon", 2.2f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOU CAN’T HIDE FROM ME, YOU, BASTARD!</wiggle>", "cant_hide", 2.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOU’LL PAY FOR EVERYTHING!</wiggle>", "youll_pay", 1.9f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "What did YOU do? I mean, what ELSE did you do?", "was_it_you", 2.3f),
        DialogRepository.SetQuestStep(QuestId.SurvivorTruth, QuestStepId.FindOutTheTruthAboutSurvivor));

    /// <summary>
    /// Pure dialog with no knowledge or quest writes; the survivor's lines alternate with short
    /// silences and the imp closes with two replies.
    /// </summary>
    private static void AddChallengeSurvivorCries2(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeSurvivorCries2,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOUR IMP'S MAGIC TRICKS WON'T SAVE YOU!</wiggle>", "magic_tricks", 2.5f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>Oh, yeah, I forgot.</wiggle>", "totally_forgot", 2.1f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOU DON'T HAVE YOUR IMP ANYMORE!</wiggle>", "no_imp_now", 2.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>MWAHAHAHAH!!!</wiggle>", "crazy_laugh", 1.5f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Nope, still here. Although, I’m not the only imp in the world, you know.", "still_here", 2.3f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Certainly, one of the best out there, yes, but not the only.", "best_imp", 2.6f));

    /// <summary>
    /// Completes the SurvivorTruth thread; after the third taunt it sets a dialog knowledge flag,
    /// sends an achievement update, and completes the quest, all before the imp's reaction lines.
    /// </summary>
    private static void AddChallengeSurvivorCries3(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeSurvivorCries3,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>I might be feeding on a rotten fish, Brother.</wiggle>", "fish_bro", 2.2f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>BUT IT'S YOU WHO'S ROTTEN INSIDE!</wiggle>", "rotten_inside", 2.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("survivor", "<wiggle a=0.3>YOU, IMP-EATING BASTARD!!!</wiggle>", "imp_eating", 1.9f),
        DialogRepository.Knowledge(x =>
        {
          // The block-bodied lambda runs when this step plays, so the flag changes only if the
          // scenario reaches this point.
          x.Dialogs.UndefeatableChallenge.ImpEatingBastard = true;
        }),
        DialogRepository.Execute(_ =>
        {
          // Wrapped in Execute so the achievement entity is created when the step runs rather than
          // when the scenario is registered; it carries FindTruthFirstHero with a value of 1.
          CreateEntity
            .AsAchievementUpdate(AchievementTypeId.FindTruthFirstHero, 1);
        }),
        DialogRepository.SetQuestComplete(QuestId.SurvivorTruth),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "*shudders*", "shudders", 2.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Who in the world would even think of eating an imp?", "who_eats_imps", 2.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "That’s crazy!", "crazy_dude", 2.3f));

    /// <summary>
    /// Registers the first diary pickup, guarded so the item is handed out only when the player
    /// does not already hold it.
    /// </summary>
    private static void AddChallengeDiary1(DialogRepository repo)
    {
      // PlayerHas is called inside a lambda, so ownership is checked each time the scenario plays,
      // not once at registration.
      var conditions = new
      {
        PlayerHasDiary1 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.SurvivorsDiary1))
      };

      // The Then guard is the first step: if the player already owns SurvivorsDiary1, ForceEnd
      // runs and none of the lines or the Gives step follow; otherwise the imp comments and the
      // diary is given last, so a repeat play after receiving it ends immediately.
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeDiary1,
        ScenarioExtensions.Then(conditions.PlayerHasDiary1, () => new[] { DialogRepository.ForceEnd }),
        ScenarioExtensions.Says("imp", "That’s half of someone’s diary.", "half_diary", 1.2f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "How do these adventurers even end up filling a diary instead of doing real stuff?", "arrow_knee", 2f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Okay, okay, let’s check if there’s something worth of our attention.", "lets_check", 1.6f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Gives("imp", ItemPrototypeId.SurvivorsDiary1)
      );
    }

    /// <summary>
    /// Same guard pattern as the first diary, keyed only on SurvivorsDiary2, so owning the first
    /// part does not block this one.
    /// </summary>
    private static void AddChallengeDiary2(DialogRepository repo)
    {
      var conditions = new
      {
        PlayerHasDiary2 = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.SurvivorsDiary2))
      };

      // Example: a player holding SurvivorsDiary1 but not SurvivorsDiary2 fails the guard, hears
      // the three imp lines, and then receives SurvivorsDiary2.
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeDiary2,
        ScenarioExtensions.Then(conditions.PlayerHasDiary2, () => new[] { DialogRepository.ForceEnd }),
        ScenarioExtensions.Says("imp", "Oh, here’s the other part of that torn diary!", "a_sequel", 1.3f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Ew! Looks like someone has been chewing on it.", "chewed", 1.5f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Let’s see if there’s anything interesting here…", "lemme_see", 1.4f), DialogRepository.ShortSilence,
        ScenarioExtensions.Gives("imp", ItemPrototypeId.SurvivorsDiary2)
      );
    }

    /// <summary>
    /// Lore remark with two imp lines and no state changes.
    /// </summary>
    private static void AddChallengeGooman(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeGooman,
        ScenarioExtensions.Says("imp", "This reminds me of someone…", "reminds_of_someone", 1.7f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Judging by the stakes sticking out of that… statue… he’s not a big fan either.", "what_are_stakes", 2.7f));

    /// <summary>
    /// Single imp line; the shortest scenario here, with no silence or state step.
    /// </summary>
    private static void AddChallengePoster(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengePoster,
        ScenarioExtensions.Says("imp", "Wow! That junk used to be literally everywhere.", "poster_junk", 1.7f));

    /// <summary>
    /// Two imp lines separated by a short silence, with no state changes.
    /// </summary>
    private static void AddChallengeCloak(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeCloak,
        ScenarioExtensions.Says("imp", "Is that… a Brotherhood cloak?", "brotherhood_cloack", 1.5f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Was the local dweller one of them? Or is it just a trophy?", "trophy_maybe", 2.5f));

    /// <summary>
    /// Two imp lines separated by a short silence, with no state changes.
    /// </summary>
    private static void AddChallengeBoots(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeBoots,
        ScenarioExtensions.Says("imp", "Don’t touch those, kid.", "no_touchy", 1.5f), DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "They stink a mile away.", "they_stink", 1.5f));

    /// <summary>
    /// Boss intro: the hero is moved first, then the dialog plays, and the scenario ends by
    /// recording the intro choice, setting the UnclesTask quest to DefeatPaperDragon, making the
    /// dragon hostile, and saving progress. AddUnique keeps the choice list free of duplicates if
    /// the intro plays again. The save is the last step, so the knowledge and quest updates are
    /// applied before it runs.
    /// </summary>
    private static void AddChallengeSewerBossFight(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ChallengeSewerBossFight,
        DialogRepository.ShortSilence,
        DialogRepository.HeroMovesTo(1),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "Found your paper dragon!", "found_it", 1.6f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("paperDragon", "<wiggle a=0.3>MAAAANDRIIIIK...</wiggle>", "growls_1", 2.6f, false),
        ScenarioExtensions.Shouts("mandrik_tied", "MHMMMM-HM!", "screams_1", 1.2f),
        DialogRepository.SilenceFor(2),
        ScenarioExtensions.Says("paperDragon", "<wiggle a=0.3>MY BROTHER... WHERE IS HE?</wiggle>!", "growls_2", 1.2f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("paperDragon", "<wiggle a=0.3>FOR ALL THE LIES AND SUFFERING HE CAUSED US</wiggle>", "growls_3", 2.5f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("imp", "So, is this where you live? Gross!", "dead_end", 2.2f),
        DialogRepository.ShortSilence,
        ScenarioExtensions.Says("paperDragon", "<wiggle a=0.3>THEY NEED TO PAY!</wiggle>", "growls_5", 1.9f),
        DialogRepository.ShortSilence,
        DialogRepository.Knowledge(x => x.Choices.Challenge.AddUnique(Choice.PaperDragonIntroSeen)),
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DefeatPaperDragon),
        ScenarioExtensions.BecomesHostile("paperDragon"),
        DialogRepository.ProgressSavesWithoutPosition);
  }
}
