/*
 * Builds the circus chapter's stage dialogs as static data, registering each scenario with a
 * DialogRepository under its DialogScenarioId through one private method per scenario. A scenario
 * is a flat sequence of speech, camera, actor, quest and knowledge commands.
 * Condition(...).Then(...) blocks pick variants from the player's saved knowledge and choices. The
 * main shared state is Circus.Stage, which the scenarios advance themselves through None,
 * IntroSeen, OutbreakQuestStarted, DealtWithBeasts, OutbreakOutroSeen, KidnappedAcrobatsSeen,
 * MagicianDoorSeen and CompereConfessionSeen, while side flags mark one-off lines. SetQuestStep
 * calls move the UnclesTask quest along the same path.
 */
using Assets.CodeBase.Gameplay;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.Entitas;
using CodeBase.Data.Knowledge;
using CodeBase.Gameplay.Projectiles.Views.GoldCatapult;
using CodeBase.Gameplay.Quests;
using CodeBase.Gameplay.Wiki;
using Common;
using Data.Knowledge;
using Data.Knowledge.Dungeons.Circus;
using Gameplay.Dialogs.StageDialogs;
using UnityEngine;
using DialogScenarioId = Assets.CodeBase.StaticData.EntityIds.DialogScenarioId;
using ItemPrototypeId = Assets.CodeBase.StaticData.EntityIds.ItemPrototypeId;

// This file is formatted as "method per scenario" for ease of tweaking

namespace StaticData.Dialogs.Greedfort
{
  /// <summary>
  /// Has no fields and only static methods. Each method builds DialogLine sequences and hands them
  /// to the repository. The progress state it reads and writes lives on DialogRepository.Player and
  /// DialogRepository.PlayerChoices, and is reached only inside lambdas.
  /// </summary>
  public class Circus
  {
    /// <summary>
    /// Single entry point for the chapter. The UnclesTask steps set by the scenarios below are
    /// DealWithBeasts, ReturnToBeastMaster, AskTheMagician, TalkToCompere, GoToCaves,
    /// InvestigateMagiciansWagon and StopTheMagician. Each is set by a different scenario, so
    /// renaming or moving a step means changing the scenario that sets it.
    /// </summary>
    public static void AddTo(DialogRepository repo)
    {
      AddCircusDialogs(repo);
      AddBeastsOutbreakIntro(repo);
      AddBeastsOutbreakStart(repo);
      AddDealtWithBeasts(repo);
      AddHealTutorialStart(repo);
      AddBeastsOutbreakOutro(repo);
      AddMagicianDoor(repo);
      AddCompereConfession(repo);
      AddCounselorNearGates(repo);
      AddKidWaiting(repo);
      AddKidWatching(repo);
      AddKid1(repo);
      AddKid2(repo);
      AddMagicVagonCertificate(repo);
      AddLetter(repo);
      AddMagicVagonDoorSounds(repo);
      AddLaughingChestCoinByCoin(repo);
      AddLaughingChestCatapult(repo);
      AddCircusFodderBarrel(repo);
      AddFrenzyGooBucket(repo);
      AddCircusWalkway(repo);
      AddCircusPlural(repo);
      AddCircusClownFaces(repo);
      AddLeGasp(repo);
      AddHeIsSusAf(repo);
      AddAxeIntro(repo);
      AddDodgyMagician(repo);
      AddAxeIntro(repo);
      AddSavedAcrobats(repo);
      AddCircusAMArenaEntrance(repo);
      AddCircusAMKidScared(repo);
      AddCircusAMLetter(repo);
      AddCircusAMBarrel(repo);
      AddCircusWagonConcoctions(repo);
      AddCircusWagonEvilPlan(repo);
      AddCircusWagonGoo(repo);
      AddCircusWagonPigeons(repo);
      AddCircusAMShowtime(repo);
      AddCircusAMZoo(repo);
      // The three boss-fight scenarios depend on each other. The start records
      // CircusBossFightIntroSeen, and the respawn scenario checks that choice before deciding
      // whether to bring the boss back.
      AddCircusMagicianBossFightStart(repo);
      AddCircusMagicianBossFightOnRespawn(repo);
      AddCircusMagicianBossFightEnd(repo);
      ClownInCircus(repo);
    }

    /// <summary>
    /// Builds the beastmaster's main conversation. It holds no lines of its own beyond three short
    /// reminders, and otherwise splices in whole scenarios by id depending on the stage.
    /// </summary>
    private static void AddCircusDialogs(DialogRepository repo)
    {
      // Each Condition wraps a lambda, so Circus.Stage is read when the condition is tested, not
      // once at registration. The scenario is built at load time but still follows the save as
      // Stage changes. Seven conditions compare with ==, and only the last uses >=, so it also
      // catches any stage value above CompereConfessionSeen. The scenario consists only of Then
      // blocks, so a stage value that matches none of them plays nothing at all.
      var (MetFirstTime, IntroSeen, OutbreakQuestStarted, DealtWithBeasts, OutroSeen, AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.None),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.IntroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakQuestStarted),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakOutroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      // Each branch matches a single stage and ends in ForceEnd, so one talk with the beastmaster
      // plays one branch. The inserted scenarios advance Circus.Stage themselves, and the next
      // talk moves to the next branch. None plays the intro, which sets IntroSeen. IntroSeen plays
      // the outbreak start, which sets OutbreakQuestStarted. DealtWithBeasts and OutroSeen play the
      // outro, which ends on KidnappedAcrobatsSeen. MagicianDoorSeen plays the compere confession, which
      // sets CompereConfessionSeen. The ScenarioById lookups stay inside lambdas because the
      // scenarios they name are added to the repo only after this method, further down AddTo.
      repo.AddStageDialogScenario(DialogScenarioId.CircusDialogs, MetFirstTime.Then(() => new DialogLine[]
        {
          DialogRepository.Insert(() => repo.ScenarioById[DialogScenarioId.BeastsOutbreakIntro].Lines),
          DialogRepository.ForceEnd
        }),

        IntroSeen.Then(() => new DialogLine[]
        {
          DialogRepository.Insert(() => repo.ScenarioById[DialogScenarioId.BeastsOutbreakStart].Lines),
          DialogRepository.ForceEnd
        }),

        OutbreakQuestStarted.Then(() => new DialogLine[]
        {
          "beastmaster".Says("The Zoo is to the right! Hurry up!", "repeat_after_outbreak_start", 2f),
          DialogRepository.ForceEnd
        }),

        DealtWithBeasts.Then(() => new DialogLine[]
        {
          DialogRepository.Insert(() => repo.ScenarioById[DialogScenarioId.BeastsOutbreakOutro].Lines),
          DialogRepository.ForceEnd
        }),

        OutroSeen.Then(() => new DialogLine[]
        {
          DialogRepository.Insert(() => repo.ScenarioById[DialogScenarioId.BeastsOutbreakOutro].Lines),
          DialogRepository.ForceEnd
        }),

        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "beastmaster".Says("Go ask around about my missing crew. You can start from the wizard.", "repeat_after_outro_seen", 2.5f),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          DialogRepository.Insert(() => repo.ScenarioById[DialogScenarioId.CompereConfession].Lines),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "beastmaster".Says("Compere said he'll meet you outside the city. Find my acrobats!", "repeat_after_compere_seen", 3.2f),
          DialogRepository.ForceEnd
        })
      );
    }

    /// <summary>
    /// First-meeting cutscene. Camera focus and hero movement are toggled in pairs: focus, restore,
    /// release for the imp's pun, then block and focus again so the beastmaster can turn toward the
    /// player. Writing IntroSeen as the last step before ForceEnd means the next talk through
    /// CircusDialogs takes the IntroSeen branch and plays BeastsOutbreakStart. If play stops before
    /// that write, the stage stays None and the intro plays again.
    /// </summary>
    private static void AddBeastsOutbreakIntro(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.BeastsOutbreakIntro,
        "beastmaster".GetsCameraFocus(),
        DialogRepository.ShortSilence,
        "beastmaster".Shouts("Shut your goddamn face!", "shush_your_face", 1.3f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Get back and deal with them!", "just_do_it", 1.1f),
        DialogRepository.ShortSilence,
        "circusWorker".Says("I've barely made it out alive, sir!", "im_barely_alive", 1.3f),
        DialogRepository.ShortSilence,
        DialogRepository.RestoreCamera,
        DialogRepository.ReleaseHeroMovement,
        DialogRepository.ShortSilence,

        DialogRepository.ImpDisagrees(false),
        "imp".Says("Heh, would you believe a circus had such an in tents atmosphere?", "circus_pun", 2.5f),
        DialogRepository.ShortSilence,

        DialogRepository.BlockHeroMovement,
        "beastmaster".GetsCameraFocus(),
        "beastmaster".Turns(DialogRepository.ToPlayer),
        DialogRepository.ShortSilence,
        "beastmaster".Shouts("And who the hell are you?!", "who_tf_r_u", 1.4f),
        DialogRepository.ShortSilence,
        DialogRepository.RestoreCamera,

        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.IntroSeen),
        DialogRepository.ForceEnd
      );

    /// <summary>
    /// Hands over BeastSedationPowder through GivesToQuickBar; BeastsOutbreakOutro later takes it
    /// back with ItemsRemoved. It ends by writing OutbreakQuestStarted and setting DealWithBeasts.
    /// From then on, CircusDialogs answers with the short "Zoo is to the right" reminder, and
    /// LeGasp's only branch can play. There is no ForceEnd here, so the final ShortSilence is
    /// simply the last step.
    /// </summary>
    private static void AddBeastsOutbreakStart(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.BeastsOutbreakStart,
        "beastmaster".GetsCameraFocus(),
        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.UnskippableShortSilence,

        "imp".Says("Greetings! We'd like to offer our help with your trouble!", "greetings", 2.9f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Help, huh?", "help?", 0.9f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Well... you don't look like one of the Brotherhood hounds...", "you_dont_loo_like_BH", 2.6f),
        DialogRepository.ShortSilence,

        DialogRepository.ImpAgrees(false),
        "imp".Says("Certainly not! So, what happened?", "what_happend", 1.1f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Uh, a minor inconvenience.", "evasive_answr", 1.2f),
        DialogRepository.ShortSilence,

        "beastmaster".Says("Tis’ a long story, go behind the cages and see for yourselves.", "just_go_check_it", 2.8f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("And... uh... use this.", "and_use_this", 1f),
        DialogRepository.ShortSilence,
        "beastmaster".GivesToQuickBar(ItemPrototypeId.BeastSedationPowder),

        DialogRepository.ImpSquints(false),
        "imp".Says("What's that?", "tf_is_that", 0.6f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("No time to explain. Just go!", "no_time_to_waste", 1.2f),
        DialogRepository.ShortSilence,

        "zooDoor".Appears(false),
        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.OutbreakQuestStarted),
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.DealWithBeasts),
        DialogRepository.ShortSilence
      );

    /// <summary>
    /// Plays only while Stage equals OutbreakQuestStarted. With no unconditional lines, any other
    /// stage makes this scenario play nothing, so it falls silent once DealtWithBeasts is written
    /// unless Stage is set back.
    /// </summary>
    private static void AddLeGasp(DialogRepository repo)
    {
      var OutbreakQuestStarted =
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakQuestStarted);

      repo.AddStageDialogScenario(DialogScenarioId.LeGasp,
        OutbreakQuestStarted.Then(() => new DialogLine[]
        {
          "circusWorker".Says("*gulp*", "audible_gulp", 0.3f),
          DialogRepository.ShortSilence,
          "beastmaster".Says("Shush!", "stfu", 0.7f),
          DialogRepository.ShortSilence
        }));
    }

    /// <summary>
    /// The order of the checks sets the result. At stage DealtWithBeasts the praise branch plays
    /// and ends. Otherwise, once AlleySusSeen is true, the scenario ends at once with no lines.
    /// Otherwise the alley lines play and the last step sets AlleySusSeen. Example: at
    /// OutbreakQuestStarted with the flag false, the first trigger plays the alley lines and a
    /// second trigger ends silently. Because the stage check comes first, the praise still plays at
    /// DealtWithBeasts even when AlleySusSeen is already true.
    /// </summary>
    private static void AddHeIsSusAf(DialogRepository repo)
    {
      // AlleySusSeen is a flag separate from Stage, and in this class it is written only at the
      // end of this scenario, so stage progress never resets or sets it.
      var (DealtWithBeasts, AlleySusSeen) = (
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.AlleySusSeen));

      repo.AddStageDialogScenario(DialogScenarioId.HeIsSusAf,
        
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          DialogRepository.ImpSquints(false),
          "imp".Says("You did well back there...", "did_well", 1.2f),
          DialogRepository.ShortSilence,
          "imp".Says("...for a rookie, heh.", "for_a_rookie", 1.1f),
          DialogRepository.ShortSilence,
          DialogRepository.DeactivateDialogEnterActor,
          DialogRepository.ForceEnd
        }),

        AlleySusSeen.Then(() => new DialogLine[]
        {
          DialogRepository.ForceEnd
        }),
        
        "imp".Says("Look, I know it's sus, okay?.", "sus_af", 1.2f),
        DialogRepository.ShortSilence,
        "imp".Says("The chest led us right to that back alley entrance...", "weird_chest", 2.6f),
        DialogRepository.ShortSilence,
        "imp".Says("But you’re a hero, right? Might as well get some practice.", "but_u_r_a_hero", 2.9f),
        DialogRepository.ShortSilence,
        DialogRepository.Knowledge(k => k.Dialogs.Circus.AlleySusSeen = true)
      );
    }

    /// <summary>
    /// One-shot explanation guarded by AxeSeen. The first run plays the long lines and sets the
    /// flag as its last step; every later run plays only "This one is useless." and ends. The flag
    /// is written last, so a run that stops partway leaves it false and the full explanation plays
    /// again next time.
    /// </summary>
    private static void AddAxeIntro(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.AxeIntro,
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.AxeSeen).Then(() => new DialogLine[]
        {
          "imp".Says("This one is useless.", "axe_seen", 1f),
          DialogRepository.ShortSilence,
          DialogRepository.ForceEnd
        }),

        "imp".Says("See that axe over there?", "intro_1", 1.3f),
        DialogRepository.ShortSilence,
        "imp".Says("That’s a wound in realm's veils, divagating and altering con...", "wound_reality", 2.5f),
        DialogRepository.ShortSilence,
        "imp".Says("Why am I even explaining this?", "nah", 1.5f),
        DialogRepository.ShortSilence,

        "imp".Says("In a nutshell - in places almost like this, where the veil is especially thin,", "find_layer", 2.4f),
        DialogRepository.ShortSilence,
        "imp".Says("I’m able to do some extra magic, you'll like it.", "extra_magic", 2f),
        DialogRepository.ShortSilence,
        "imp".Says("This one’s not 'ripped' enough.", "useless", 1.7f),
        DialogRepository.ShortSilence,
        DialogRepository.Knowledge(k => k.Dialogs.Circus.AxeSeen = true)
      );

    /// <summary>
    /// Stage is written to DealtWithBeasts right after the opening walk. That is before the doors
    /// and back-way objects change and before ProgressSaves, so the save step already follows the
    /// new stage. This value unlocks the DealtWithBeasts branches across the chapter: the
    /// beastmaster's outro, the imp's remarks in FrenzyGooBucket, CircusWalkway, CircusPlural,
    /// CircusFodderBarrel and HeIsSusAf, the letter, and three of the four kid scenarios.
    /// ReturnToBeastMaster is set only after ReleaseHeroMovement, near the end.
    /// </summary>
    private static void AddDealtWithBeasts(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.DealtWithBeasts,
        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.UnskippableShortSilence,
        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.DealtWithBeasts),

        "circusDoor".Appears(false),
        "backWayObjects".Activates(),
        "backWayTraps".Activates(),
        DialogRepository.ProgressSaves,
        DialogRepository.ShortSilence,

        DialogRepository.ImpSquints(false),
        "imp".Says("This liquid...", "that_liquid", 1.1f),
        DialogRepository.ShortSilence,
        "imp".Says("I assume this isn't a usual diet for those creatures.", "liquid_not_normal", 1.9f),
        DialogRepository.ShortSilence,
        DialogRepository.ImpInteracts(true),
          
        DialogRepository.ReleaseHeroMovement,
          
        "imp".Says("Smells familiar, but I can't pinpoint exactly what it is...", "smells_familiar", 2.1f),
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.ReturnToBeastMaster),
        DialogRepository.ShortSilence
      );

    /// <summary>
    /// Unconditional. It plays the same two imp lines every time it is triggered and then ends with
    /// the Vibrance wiki step.
    /// </summary>
    private static void AddHealTutorialStart(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.HealTutorialStart,
        DialogRepository.ImpSquints(false),
        "imp".Says("Stop, I can't look at you going like this anymore.", "no_good", 2.5f),
        DialogRepository.ShortSilence,
        "imp".Says("Let's teach you how to heal!", "learn_heal", 2f),
        DialogRepository.Wiki(WikiId.Vibrance));

    /// <summary>
    /// Runs only at stage DealtWithBeasts; at any other stage it has no lines to play. Its lines
    /// follow up the imp's "Smells familiar" remark from DealtWithBeasts.
    /// </summary>
    private static void AddFrenzyGooBucket(DialogRepository repo)
    {
      var DealtWithBeasts = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts);

      repo.AddStageDialogScenario(DialogScenarioId.FrenzyGooBucket,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          DialogRepository.ImpSquints(false),
          "imp".Says("Yeah. Still can't remember.", "still_cant_remember", 1f),
          DialogRepository.ShortSilence,
          "imp".Says("Let's get going.", "lets_get_going", 1.2f)
        })
      );
    }

    /// <summary>
    /// Same single-stage gate as FrenzyGooBucket. DeactivateDialogEnterActor sits inside the branch
    /// after the line, so it happens only on a run where the line actually plays.
    /// </summary>
    private static void AddCircusWalkway(DialogRepository repo)
    {
      var DealtWithBeasts = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts);

      repo.AddStageDialogScenario(DialogScenarioId.CircusWalkway,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          DialogRepository.ImpSquints(false),
          "imp".Says("You know, I think I don’t like circuses anymore.", "dont_like_circuses_anymore", 2.2f),
          DialogRepository.DeactivateDialogEnterActor
        })
      );
    }

    /// <summary>
    /// Gated on DealtWithBeasts like the two scenarios above, and likewise closes with
    /// DeactivateDialogEnterActor inside the branch. At other stages neither the joke nor the
    /// deactivation happens.
    /// </summary>
    private static void AddCircusPlural(DialogRepository repo)
    {
      var DealtWithBeasts = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts);

      repo.AddStageDialogScenario(DialogScenarioId.CircusPlural,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "imp".Says("What’s even the plural of 'circus'?", "plural_circus_joke", 1.2f),
          DialogRepository.ShortSilence,
          "imp".Says("Circuses? Circusses..?", "plural_circus_thinking", 1.2f),
          DialogRepository.ShortSilence,
          "imp".Says("...", "silence", 0.9f),
          DialogRepository.ShortSilence,
          "imp".Says("Circusi..?", "circusi", 1.3f),

          DialogRepository.DeactivateDialogEnterActor
        }));
    }

    /// <summary>
    /// Unconditional single line, so it plays the same way at every stage.
    /// </summary>
    private static void AddCircusClownFaces(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusClownFaces,
        "imp".Says("Damn, did you see his face?", "clowns_faces", 1.2f)
      );

    /// <summary>
    /// CircusDialogs plays this outro both at DealtWithBeasts and at OutbreakOutroSeen. It writes
    /// Stage twice, each time followed by a save: OutbreakOutroSeen with ProgressSaves after the
    /// payment promise, then KidnappedAcrobatsSeen with ProgressSaves at the end. If play stops
    /// between the two, Stage stays OutbreakOutroSeen and the next talk replays this whole scenario
    /// from the top, including ItemsRemoved and the zoo door step. Only at the very end does it
    /// swap magicVagonDoorDialog for scaredMagicianDialog and set AskTheMagician.
    /// </summary>
    private static void AddBeastsOutbreakOutro(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.BeastsOutbreakOutro,
        "beastmaster".GetsCameraFocus(),
        DialogRepository.HeroMovesTo(2, true),
        DialogRepository.ShortSilence,
        "beastmaster".Turns(DialogRepository.ToPlayer),
        DialogRepository.ItemsRemoved(ItemPrototypeId.BeastSedationPowder),

        "beastmaster".Says("You're back?!", "you_r_back_omg", 0.7f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Uh, I mean, good job, lad!", "i_mean_gj", 1.4f),

        DialogRepository.ShortSilence,
        DialogRepository.UnskippableShortSilence,
        DialogRepository.ShortSilence,
        "beastmaster".Says("Listen... For your troubles... Hm.", "for_ur_troubles", 1.3f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("I'll find something to pay you with a bit later.", "idk_wait", 1.6f),
        DialogRepository.ShortSilence,

        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.OutbreakOutroSeen),

        "zooDoor".Disappears(false),

        DialogRepository.ProgressSaves,
      
        "beastmaster".Says("Lad, since you've saved my bacon there...", "saved_my_bacon", 1.7f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Maybe you can help with something else.", "listen", 1.1f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Three of our acrobats were kidnapped today.", "3_acrobats_missing", 1.6f),
        DialogRepository.ShortSilence,
        DialogRepository.ImpSquints(false),
        "imp".Says("Kidnapped..?", "tf_means_kidnapped", 0.6f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("I know that sounds ridiculous!", "ik_sounds_stupid", 2.9f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("But why would they ran away the day before payment?", "but_why_tho", 2.7f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Besides, one of our workers heard muffled struggles and strange voices last night...", "heard_struggles", 3f),
        DialogRepository.ShortSilence,

        "beastmaster".Shouts("Why didn't you go and help, you stupid sod?!", "blames_worker", 2.4f),
        DialogRepository.ShortSilence,
        "circusWorker".Says("I thought 'tis but a bad dream, sir!", "idk_plz_let_me_go", 1.7f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("*sigh*", "sigh", 0.2f),
        DialogRepository.ShortSilence,
        "beastmaster".Says("Well, just go ask around if anybody seen anything, alright?", "go_ask_around", 2f),
        DialogRepository.ShortSilence,

        "beastmaster".Says("I didn't have the time to ask our magician, you'll find him at his wagon.", "find_magician", 2f),
        DialogRepository.ShortSilence,
        "imp".Says("That's odd indeed. Will do.", "kk", 0.9f),

        "magicVagonDoorDialog".DeactivatesPermanently(),
        "scaredMagicianDialog".Activates(),

        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.KidnappedAcrobatsSeen),
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.AskTheMagician),
        DialogRepository.ProgressSaves
      );

    /// <summary>
    /// Talk at the magician's wagon door. Both refusals end at once. WizardAngry needs
    /// AngryMagician plus a stage at or above MagicianDoorSeen, so it must be tested before the
    /// plain MagicianDoorSeen refusal, or the angry line would never play. Otherwise the hero walks
    /// up, the opening depends on MagicianMetAlready, and a question loop follows. Stage reaches
    /// MagicianDoorSeen only through the answers "2_p_no" and "2_p_liquid", which also set
    /// TalkToCompere and make the compere appear. That stage sends the next beastmaster talk into
    /// CompereConfession.
    /// </summary>
    private static void AddMagicianDoor(DialogRepository repo)
    {
      // MagicianMetAlready and FirstTime test the same flag with opposite results, so exactly one
      // opening block plays on each run that gets past the refusals. The two stage conditions use
      // >=, so the door keeps refusing at every stage value not below MagicianDoorSeen, including
      // CompereConfessionSeen.
      var (MagicianDoorSeen, WizardAngry, MagicianMetAlready, FirstTime) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.AngryMagician && DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.MagicianMetAlready),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.MagicianMetAlready == false));

      repo.AddStageDialogScenario(DialogScenarioId.MagicianDoor,
        WizardAngry.Then(() => new DialogLine[]
        {
          "scaredMagician".Shouts("Conversation's over! Get out!", "f_off_4", 1.2f),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "scaredMagician".Shouts("Not now!", "f_off_3", 1.2f),
          DialogRepository.ForceEnd
        }),

        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.SilenceFor(1.5f),
        "scaredMagician".GetsCameraFocus(),

        MagicianMetAlready.Then(() => new DialogLine[]
        {
          "imp".Says("We'd still like to ask questions.", "still_questions", 1.2f),
          DialogRepository.ShortSilence,
          "scaredMagician".Says("Don't care. Still busy.", "still_dont_care", 1.1f)
        }),

        FirstTime.Then(() => new DialogLine[]
        {
          "imp".Says("Hello? Excuse us... ", "greeting", 1.4f),
          DialogRepository.ShortSilence,
          "scaredMagician".Says("What do you want?", "tf_you_want", 1.6f),
          DialogRepository.ShortSilence,
          "imp".Says("May we come in?", "greeting_2", 1.2f),
          DialogRepository.ShortSilence,
          "imp".Says("We'd like to ask a few questions.", "want_ask_questions", 1.7f),
          DialogRepository.ShortSilence,
          "scaredMagician".Says("No! Busy! I'm preparing for the show!", "nope_busy_now_go", 1.8f),
          DialogRepository.ShortSilence
        }),

        "player".SaysOneOfWithLoop(1, () => new PlayerLine[]
        {
          "Have you heard anything unusual last night?".ToPlayerLine("1_p_unusual", () =>
          {
            // The first question leads to a nested loop with id 2, and its three answers end
            // differently. "2_p_y" sets MagicianMetAlready and calls MoveTo(2), matching the
            // nested loop's id. "2_p_no" marks the magician angry and writes MagicianDoorSeen, so
            // the next visit hits the WizardAngry branch. "2_p_liquid" writes MagicianDoorSeen and
            // WizardAbtCompereTold, which decides which version CompereConfession plays. Only
            // "2_p_liquid" sets WizardAbtCompereTold, and only "2_p_no" sets AngryMagician.
            return new DialogLine[]
              {
                "scaredMagician".Says("No!", "1_a_no", 0.7f),
                DialogRepository.ShortSilence,
                "scaredMagician".Says("Uh, I mean, yes!", "1_a_uh_yes", 1f),
                DialogRepository.ShortSilence,
                "scaredMagician".Says("Something almost broke in my wagon!", "1_a_broke_in", 1.2f),
                DialogRepository.ShortSilence,
                "scaredMagician".Says("I've barely managed to barricade the door!", "1_a_barricaded", 1.2f),
                DialogRepository.ShortSilence,
              
                "player".SaysOneOfWithLoop(2, () => new PlayerLine[]
                {
                  "Those are some huge markings on the door indeed.".ToPlayerLine("2_p_y",
                    () => new DialogLine[]
                    {
                      "scaredMagician".Says("See? It was petrifying!", "2_y_see", 1.4f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("Anything else?", "2_y_what_else", 2.1f),
                      DialogRepository.Knowledge(k => k.Dialogs.Circus.MagicianMetAlready = true),
                      DialogRepository.MoveTo(2)
                    }),

                  "You sound pretty inconclusive there for such an incident.".ToPlayerLine("2_p_no",
                    () => new DialogLine[]
                    {
                      "scaredMagician".Says("Are you kidding me? I'm still in shock!", "2_n_wtf", 1.4f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("You know what? Get out. I have no more patience for the likes of you!", "2_n_angry", 2.1f),
                      DialogRepository.Knowledge(k => k.Dialogs.Circus.MagicianMetAlready = true),
                      DialogRepository.Knowledge(k => k.Dialogs.Circus.AngryMagician = true),
                      DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.MagicianDoorSeen),
                      DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.TalkToCompere),
                      "compere".Appears(false),
                    }),

                  "Funny liquid you guys have there behind the beast cages.".ToPlayerLine("2_p_liquid",
                    () => new DialogLine[]
                    {
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("What? No! I have no idea what you're talking about!", "2_l_idk_truly", 1f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("...If anyone would - it's comepere.", "2_l_its_compere", 0.7f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("I don't meddle with such things.", "2_l_not_me", 1.2f),
                      DialogRepository.ImpSquints(false),
                      "imp".Says("*Well, that's a quick answer!*", "2_l_hes_sus", 1.4f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("...", "2_l_silence", 0.9f),
                      DialogRepository.ShortSilence,

                      "scaredMagician".Says("Now excuse you, but I am REALLY busy.", "2_l_now_f_off", 1.8f),
                      DialogRepository.ShortSilence,
                      "scaredMagician".Says("Go bother someone else!", "2_l_now_f_off_2", 1f),
                      DialogRepository.ShortSilence,

                      DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.MagicianDoorSeen),
                      DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.TalkToCompere),
                      "compere".Appears(false),

                      DialogRepository.Knowledge(k => k.Dialogs.Circus.WizardAbtCompereTold = true)
                    })
                })
              };
          }),

          "Three men were kidnapped today. Do you know anything about it?".ToPlayerLine("1_p_kidnapped", () =>
          {
            // Asking about the kidnapping changes no stage. It sets MagicianMetAlready and calls
            // MoveTo(1), the outer loop's id, so this answer alone cannot move the quest on. As
            // long as no refusal applies, later visits open with the "still questions" lines.
            return new DialogLine[]
              {
                DialogRepository.ShortSilence,
                "scaredMagician".Says("Wh.. No!.. Maybe? I don't know!", "1_k_idk", 1f),
                DialogRepository.ShortSilence,
                "scaredMagician".Says("I've heard about it only in the morning!", "1_k_barely_heard", 0.7f),
                DialogRepository.ShortSilence,
                "scaredMagician".Says("I'm very busy. Show's starting soon!", "1_k_show_soon", 1.2f),
                DialogRepository.ImpSquints(false),

                DialogRepository.Knowledge(k => k.Dialogs.Circus.MagicianMetAlready = true),
                DialogRepository.MoveTo(1)
              };
          }),

          "Sorry, we'll come back later.".ToPlayerLine("1_p_leave", () =>
          {
            // Leaving restores the camera itself, because its ForceEnd stops the scenario before
            // the RestoreCamera that closes the outer sequence. It also sets MagicianMetAlready,
            // so even an immediate exit switches the next visit's opening to the "still questions"
            // lines.
            return new DialogLine[]
              {
                "scaredMagician".Says("Please, do.", "1_l_ofk", 1f),
                DialogRepository.Knowledge(k => k.Dialogs.Circus.MagicianMetAlready = true),

                DialogRepository.RestoreCamera,
                DialogRepository.ForceEnd
              };
          })
        }),

        DialogRepository.RestoreCamera
      );
    }

    /// <summary>
    /// Plays only at stage MagicianDoorSeen or above, that is, after one of the two door answers
    /// that advance the stage; before that it has no lines. ReleaseHeroMovement comes between the
    /// imp's two lines, and ForceEnd closes the branch.
    /// </summary>
    private static void AddDodgyMagician(DialogRepository repo)
    {
      var MagicianDoorSeen =
        DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.MagicianDoorSeen);

      repo.AddStageDialogScenario(DialogScenarioId.DodgyMagician,
          MagicianDoorSeen.Then(() => new DialogLine[]
          {
            "imp".Says("Doesn't he feel awfully dodgy to you..?", "magician_def_guilty", 2f),
            DialogRepository.ShortSilence,
            DialogRepository.ReleaseHeroMovement,
            "imp".Says("...yeah, me too.", "confirmed", 1.5f),
            DialogRepository.ForceEnd
          })
      );
    }

    /// <summary>
    /// CircusDialogs inserts this scenario when Stage is MagicianDoorSeen. The middle part branches
    /// on WizardAbtCompereTold, which only the "2_p_liquid" door answer sets. The two conditions
    /// are exact opposites, so one of the two versions always plays before the shared ending. The
    /// ending blacks out, sets GoToCaves, removes the compere permanently, writes
    /// CompereConfessionSeen, activates transferToMidgetCaves and counselorNearGatesDialog, and
    /// saves. The stage write comes before ProgressSaves, so the save step follows it.
    /// </summary>
    private static void AddCompereConfession(DialogRepository repo)
    {
      var (WizardAbtCompereTold, WizardAbtCompereNotTold) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.WizardAbtCompereTold),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.WizardAbtCompereTold == false)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CompereConfession,

        "compere".GetsCameraFocus(),
        DialogRepository.HeroMovesTo(2, true),

        "compere".Says("Gentlemen, I'm not sure how I can be of help.", "tf_you_want_from_me", 1.8f),
        DialogRepository.ShortSilence,
        "imp".Says("Wow, finally someone, who is accustomed with manners!", "smartass", 1.6f),
        DialogRepository.ShortSilence,
        "compere".Says("I've heard you're the ones who agreed to find our acrobats.", "introduction", 2.6f),
        DialogRepository.ShortSilence,

        WizardAbtCompereTold.Then(() => new DialogLine[]
        {
          "imp".Says("Yes, and we've come across this weird liquid behind the cages...", "if_told_liquid", 1.7f),
          DialogRepository.ShortSilence,
          "imp".Says("And your wizard insisted you might know something about it.", "wizard_compere_sus", 1.7f),
          DialogRepository.ShortSilence,
          "compere".Says("Oh... Of course he would...", "ofc_he_would", 0.9f),
          DialogRepository.ShortSilence,

          "beastmaster".Says("Don't even start it, compere.", "dont_start", 1.4f),
          DialogRepository.ShortSilence,
          "beastmaster".Says("You two are always bickering, when will you grow up already?", "grow_up", 0.6f),
          DialogRepository.ShortSilence,

          "compere".Says("Ha-ha, very funny, sir.", "sarcasm_1", 0.9f),
          DialogRepository.ShortSilence,
          "compere".Says(
            "That pigeon loving bastard blames me for everything, only because I used to work at a halfling workshop as an artifactor.",
            "hes_envy_1", 3f),
          DialogRepository.ShortSilence,
          "compere".Says("And he hates the mere thought of somebody outperforming him at magic science.", "hes_envy_2", 2f),
          DialogRepository.ShortSilence,
          "compere".Says(
            "And that liquid... I swear I have nothing to do with it, but it does looks familiar.",
            "swear_im_innocent", 2.1f),
          DialogRepository.ShortSilence
        }),

        WizardAbtCompereNotTold.Then(() => new DialogLine[]
        {
          "imp".Says("Yes, and somebody attacked the wizard too.", "2_wizard_was_attacked", 1.7f),
          DialogRepository.ShortSilence,
          "imp".Says("And we've come across this weird liquid behind the cages.", "2_liquid", 1.7f),
          DialogRepository.ShortSilence,
          "compere".Says("Oh...", "oh", 0.9f),
          DialogRepository.ShortSilence,
          "beastmaster".Says("I know that look on your face.", "liar_voice_got_em", 1.4f),
          DialogRepository.ShortSilence,

          "beastmaster".Shouts("Speak up!", "speak_up", 0.6f),
          DialogRepository.ShortSilence,
          "compere".Says("Um... s-sure.", "oh_2", 0.9f),
          DialogRepository.ShortSilence,

          "compere".Says("It's just I wasn't expecting to see that... ever again.", "didnt_expect", 1.9f),
          DialogRepository.ShortSilence,
          "compere".Says("I used to work at a halfling artifactory workshop.", "used_to_work", 1.4f),
          DialogRepository.ShortSilence,
          "compere".Says("But I've left quite some time ago.", "but_left", 1.9f),
          DialogRepository.ShortSilence,

          DialogRepository.ImpOu(false),
          "imp".Says("Hmm?", "interesting", 0.6f),
          DialogRepository.ShortSilence,
          "compere".Says("...I didn't like the tendencies there started.", "morzoks_plans_1", 2.1f),
          DialogRepository.ShortSilence,
          "compere".Says("...but i'd rather not inquire into it now.", "morzoks_plans_2", 1f)
        }),

        "imp".Says("Maybe you could show us where that workshop is then?", "show_the_way", 1.2f),
        DialogRepository.ShortSilence,
        "compere".Says("...", "silence", 0.8f),
        DialogRepository.ShortSilence,
        "compere".Says("Only if you won't tell anyone that I showed you the way.", "dont_tell_i_showd", 1.8f),
        DialogRepository.ShortSilence,
        "compere".Says("I'll meet you at the city outskirts.", "meet_at_city_gates", 1.1f),

        DialogRepository.Blackout,
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.GoToCaves),

        "compere".DeactivatesPermanently(),

        DialogRepository.Knowledge(k => k.Dialogs.Circus.Stage = CircusDialogStage.CompereConfessionSeen),

        "transferToMidgetCaves".Activates(),
        "counselorNearGatesDialog".Activates(),
        DialogRepository.ProgressSaves
      );
    }

    /// <summary>
    /// The imp snaps its fingers and fades to opacity 0.4, then two nested choice menus follow. The
    /// only path permanently removes counselor, guard1 and guard2 after a blackout and brings the
    /// imp back to opacity 1 with the same 0.75 second argument used for the fade. It then
    /// deactivates the dialog's enter actor and saves progress.
    /// </summary>
    private static void AddCounselorNearGates(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.CounselorNearGates,
        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.ShortSilence,

        "imp".Says("*Crap!*", "crap", 1f),
        DialogRepository.ShortSilence,
        "imp".Says("*I'd better hide from their sight!..*", "i_better_hide", 1.8f),
        DialogRepository.ImpSnapsFingers(false),
        DialogRepository.ImpChangesOpacity(0.4f, 0.75f, false),
        DialogRepository.ShortSilence,
        "imp".Says("*act... natural!..*", "act_natural", 2f),
        DialogRepository.ShortSilence,

        "player".SaysOneOf(new PlayerLine[]
        {
          "Um...".ToPlayerLine("player_response_1", () =>
          {
            // Each SaysOneOf here receives a one-element array, so every run takes the same path
            // through both menus. The two ShortSilence steps come before the second menu.
            return new DialogLine[]
              {
                DialogRepository.ShortSilence,
                DialogRepository.ShortSilence,
                "player".SaysOneOf(new PlayerLine[]
                {
                  "Can you let me through..?".ToPlayerLine("player_response_2", () =>
                  {
                    // The three DeactivatesPermanently calls come after Blackout, and the imp's
                    // opacity goes back to 1 only after them. DeactivateDialogEnterActor and
                    // ProgressSaves close the scene in that order.
                    return new DialogLine[]
                    {
                      DialogRepository.UnskippableShortSilence,
                      "counselor".Says("...", "silence", 2f),
                      DialogRepository.ShortSilence,
                      "counselor".Says("You may proceed, citizen.", "you may_proceed", 2.2f),
                      DialogRepository.ShortSilence,

                      DialogRepository.Blackout,
                      "counselor".DeactivatesPermanently(),
                      "guard1".DeactivatesPermanently(),
                      "guard2".DeactivatesPermanently(),

                      DialogRepository.ShortSilence,
                      DialogRepository.ShortSilence,
                      DialogRepository.ImpOu(false),
                      DialogRepository.ImpChangesOpacity(1f, 0.75f, false),
                      "imp".Says("Looks like they're patrolling even more often now. Assholes.", "relief", 3.5f),
                      DialogRepository.ShortSilence,

                      DialogRepository.DeactivateDialogEnterActor,
                      DialogRepository.ProgressSaves
                    };
                  })
                })
              };
          })
        })
      );
    }

    /// <summary>
    /// Stage-based small talk. Each of the five branches ends with ForceEnd, and the final
    /// unconditional line is the fallback. At stages no branch matches, such as None, IntroSeen and
    /// OutbreakQuestStarted, the kid says "Beast show almost starting!..". Example: at
    /// KidnappedAcrobatsSeen the third branch plays the mom line and ends. The last check uses
    /// &gt;=, so it also covers stage values above CompereConfessionSeen.
    /// </summary>
    private static void AddKidWaiting(DialogRepository repo)
    {
      var (DealtWithBeasts, OutroSeen, AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakOutroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusKidWaiting,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "kid4Waiting".Says("When is it starting already? I wanna see monsters!", "stage_dealt_beasts", 1.2f),
          DialogRepository.ForceEnd
        }),

        OutroSeen.Then(() => new DialogLine[]
        {
          "kid4Waiting".Says("Oh no, they said no monsters today!", "stage_outro", 1.2f, true, SoundType.Anger),
          DialogRepository.ForceEnd
        }),

        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "kid4Waiting".Says("My mom never lets me in here, saying they do magic! But I wanna see it!", "stage_acrobats", 1.2f, true, SoundType.Custom1),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "kid4Waiting".Says("I've seen several Brotherhood Knights outside.", "stage_magician", 1.2f, true, SoundType.Custom2),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "kid4Waiting".Says("I hope Brotherhood won't shut down the show.", "stage_compere", 1.2f, true, SoundType.Custom3),
          DialogRepository.ForceEnd
        }),

        "kid4Waiting".Says("Beast show almost starting!..", "starting_entrance", 1.5f, true, SoundType.Custom4)
      );
    }

    /// <summary>
    /// Same branch layout as CircusKidWaiting, for the peeking kid. The DealtWithBeasts, OutroSeen
    /// and fallback lines carry nearly the same text, while the later stages point at the
    /// magician's wagon and the Brotherhood.
    /// </summary>
    private static void AddKidWatching(DialogRepository repo)
    {
      var (DealtWithBeasts, OutroSeen, AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakOutroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusKidWatching,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "kid4Watching".Says("shhh! I've heard somebody went missing yesterday...", "stage_dealt_beasts", 1.2f),
          DialogRepository.ForceEnd
        }),

        OutroSeen.Then(() => new DialogLine[]
        {
          "kid4Watching".Says("shhh... I've heard somebody went missing yesterday...", "stage_outro", 1.2f, true, SoundType.Anger),
          DialogRepository.ForceEnd
        }),

        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "kid4Watching".Says("shh! They say there was a lot of noise at magician's wagon last night!", "stage_acrobats", 2.2f, true, SoundType.Custom1),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "kid4Watching".Says("shh! They say the magician in the wagon can hear you whenever you say his name!", "stage_magician", 2.5f, true, SoundType.Custom2),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "kid4Watching".Says("shhh!.. You're too nosy. Brotherhood Seekers don't like nosy people.", "stage_compere", 2.2f, true, SoundType.Custom3),
          DialogRepository.ForceEnd
        }),

        "kid4Watching".Says("shhhh... I've heard somebody went missing yesterday...", "starting_peeking", 1.5f, true, SoundType.Custom4)
      );
    }

    /// <summary>
    /// Same five-branch layout again. Each stage line is keyed stage_* and ends the scenario; the
    /// fallback, keyed starting_kid_near_quest, plays at any stage none of the five conditions
    /// matches.
    /// </summary>
    private static void AddKid1(DialogRepository repo)
    {
      var (DealtWithBeasts, OutroSeen, AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakOutroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusKid1,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "kid1".Says("I thought those beasts went in a bloodrage!", "stage_dealt_beasts", 1.2f),
          DialogRepository.ForceEnd
        }),

        OutroSeen.Then(() => new DialogLine[]
        {
          "kid1".Says("My uncle and his friends disappeared today. What if they were eaten too?", "stage_outro", 1.2f, true, SoundType.Anger),
          DialogRepository.ForceEnd
        }),

        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "kid1".Says("Mom said magicians turn naughty children into frogs!", "stage_acrobats", 1.2f, true, SoundType.Custom1),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "kid1".Says("My dad also doesn't like magic. I heard they're recruiting again.", "stage_magician", 1.8f, true, SoundType.Custom2),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "kid1".Says("Mom says Brotherhood protects us, but I want to learn magic!", "stage_compere", 1.8f, true, SoundType.Custom3),
          DialogRepository.ForceEnd
        }),

        "kid1".Says("...did you hear? Brotherhood Inquisitors didn't approve magician's previous performance.", "starting_kid_near_quest", 1.5f, true, SoundType.Custom4)
      );
    }

    /// <summary>
    /// Kid2 has no DealtWithBeasts or OutroSeen branch, so the "smells funny" fallback covers those
    /// two stages as well as any other stage its three conditions do not match. Example: at
    /// DealtWithBeasts no condition holds and the fallback plays.
    /// </summary>
    private static void AddKid2(DialogRepository repo)
    {
      var (AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusKid2,
        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "kid2".Says("Magic man is creepy. He stinks.", "stage_acrobats", 1.2f, true, SoundType.Custom1),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "kid2".Says("Magic man smells weird. It makes me angry.", "stage_magician", 1.2f, true, SoundType.Custom2),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "kid2".Says("They say magic man were friends with a midget...", "stage_compere", 1.2f, true, SoundType.Custom3),
          DialogRepository.ForceEnd
        }),

        "kid2".Says("Magic man smells funny. I don't like it.", "starting_magic", 1.5f, true, SoundType.Custom4)
      );
    }

    /// <summary>
    /// Unconditional two-line greeting. The lines differ in SoundType, Custom1 then Custom2, and a
    /// ShortSilence follows.
    /// </summary>
    private static void ClownInCircus(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.ClownInCircus,
        "clown".Says("Hhrr....", "clown_1", 1.1f, true, SoundType.Custom1),
        "clown".Says("Weellc..ooome..rrrgg.", "clown_1", 2f, true, SoundType.Custom2),
        DialogRepository.ShortSilence
      );

    /// <summary>
    /// Single unconditional line, with the same certificate text that opens Letter.
    /// </summary>
    private static void AddMagicVagonCertificate(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.MagicVagonCertificate,
        "magicVagonCertificate".Says("Meticulously inspected and approved by the Igneous Sigil Brotherhood", "inspected", 1.5f)
      );

    /// <summary>
    /// The certificate line plays first on every run, before any check. The imp's reaction then
    /// depends on Stage: five ForceEnd branches, and a fallback line for stages none of them
    /// matches. Example: at MagicianDoorSeen the certificate plays, then the "worthless piece of
    /// paper" line, and the scenario ends.
    /// </summary>
    private static void AddLetter(DialogRepository repo)
    {
      var (DealtWithBeasts, OutroSeen, AcrobatsSeen, MagicianDoorSeen, CompereConfessionSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.OutbreakOutroSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.KidnappedAcrobatsSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.MagicianDoorSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage >= CircusDialogStage.CompereConfessionSeen)
        );

      repo.AddStageDialogScenario(DialogScenarioId.Letter,
        "letter".Says("Meticulously inspected and approved by the Igneous Sigil Brotherhood", "inspected", 1.5f),
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "imp".Says("I mean, look at it, their rules become harsher each day!", "stage_dealt_beasts", 1.9f),
          DialogRepository.ForceEnd
        }),

        OutroSeen.Then(() => new DialogLine[]
        {
          "imp".Says("I honestly don't know what is First Hero trying to accomplish by doing this.", "stage_outro", 2.1f),
          DialogRepository.ForceEnd
        }),

        AcrobatsSeen.Then(() => new DialogLine[]
        {
          "imp".Says("Ugh! Meticulously inspect my ass.", "stage_acrobats", 1.5f),
          DialogRepository.ForceEnd
        }),

        MagicianDoorSeen.Then(() => new DialogLine[]
        {
          "imp".Says("Listen, why do you keep making me look at that worthless piece of paper?", "stage_magician", 2.1f),
          DialogRepository.ForceEnd
        }),

        CompereConfessionSeen.Then(() => new DialogLine[]
        {
          "imp".Says("For some reason I've got chills, as if something real bad might happen, bud.", "stage_compere", 2.1f),
          DialogRepository.ForceEnd
        }),

        "imp".Says("Ugh! These days one needs a Brotherhood license for every sneeze!", "every_sneeze", 1.9f)
      );
    }

    /// <summary>
    /// Unconditional ambient line for the wagon door, the same on every trigger.
    /// </summary>
    private static void AddMagicVagonDoorSounds(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.MagicVagonDoorSounds,
        "magicVagonDoor".Says("*sounds of magical nature*", "misc_sounds", 1.5f)
      );
    }

    /// <summary>
    /// At DealtWithBeasts the imp confirms the changed diet and ends. At every other stage the
    /// fallback fodder question plays instead, including later stages, since the check is an exact
    /// match rather than &gt;=.
    /// </summary>
    private static void AddCircusFodderBarrel(DialogRepository repo)
    {
      var DealtWithBeasts = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.Stage == CircusDialogStage.DealtWithBeasts);

      repo.AddStageDialogScenario(DialogScenarioId.CircusFodderBarrel,
        DealtWithBeasts.Then(() => new DialogLine[]
        {
          "imp".Says("Yup, definitely a different diet.", "sabotage_confirmed", 1.2f),
          DialogRepository.ForceEnd
        }),

        "imp".Says("Looks like there’s large amounts of fodder. Do they use animals in shows?", "r_there_animals", 2f)
      );
    }

    /// <summary>
    /// Chest cutscene with three gold drops. Each drop cycle runs Animates(16), a pause,
    /// DropsGold(1), a pause, a Moves along x, and Animates(15, true), so the scene makes three
    /// DropsGold(1) calls in total. The x offsets of the three moves are 1.4, 1.7 and 1.8, each
    /// with the same 0.2 and 0.4 arguments and linear easing. The scene ends by returning to
    /// Animates(1), removing the chest permanently and forcing the end.
    /// </summary>
    private static void AddLaughingChestCoinByCoin(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.LaughingChestCoinByCoin,
        "focusPoint".GetsCameraFocus(),
        DialogRepository.ShortSilence,
        "laughingChest".Animates(1),
        "laughingChest".Says("Heh, poor bastard won't know what hit him!", "im_evil", 1.4f, false, SoundType.Custom1),
        "laughingChest".Animates(11),
        
        DialogRepository.UnscaledSilenceFor(3.3f),
        "laughingChest".Says("Eheheheh!", "laughter", 1.5f, false, SoundType.Laugh),
        "laughingChest".Animates(13),
        DialogRepository.UnscaledSilenceFor(1.6f),
        "laughingChest".Animates(16),
        
        DialogRepository.UnscaledSilenceFor(0.3f),
        "laughingChest".DropsGold(1),
        DialogRepository.UnscaledSilenceFor(0.5f),
        "laughingChest".Moves(new Vector3(1.4f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),

        DialogRepository.UnscaledSilenceFor(0.1f),
        "laughingChest".Says("Bwaha-ha-blrgh-bl-bl-hah!", "long_laughter", 1.5f, false, SoundType.Anger),
        "laughingChest".Animates(16),

        DialogRepository.UnscaledSilenceFor(0.3f),
        "laughingChest".DropsGold(1),
        DialogRepository.SilenceFor(0.5f),
        "laughingChest".Moves(new Vector3(1.7f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),

        DialogRepository.SilenceFor(0.3f),
        "laughingChest".Animates(16),
        DialogRepository.SilenceFor(0.3f),
        "laughingChest".DropsGold(1),
        DialogRepository.SilenceFor(0.5f),
        "laughingChest".Says("Heh.", "short_laughter", 0.5f, false),
        "laughingChest".Moves(new Vector3(1.8f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),
        DialogRepository.SilenceFor(0.4f),
        "laughingChest".Animates(1),
        "laughingChest".DeactivatesPermanently(),
        DialogRepository.ForceEnd
      );
    }

    /// <summary>
    /// The chest hops three times with x offsets of -1.7, -1.7 and -1.8, the opposite sign to the
    /// coin-by-coin chest, and RestoreCamera runs before the last hop. The three catapult launches
    /// are wrapped in Delay.For with 0.5, 0.55 and 0.57, so they fire staggered by 0.05 and then
    /// 0.02 rather than together. They are scheduled before the chest is removed and ForceEnd runs.
    /// Objects catapult, catapult2 and catapult3 must each carry a GoldCatapult component, since
    /// Launch is called on what GetComponent returns.
    /// </summary>
    private static void AddLaughingChestCatapult(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.LaughingChestCatapult,
        "focusPoint".GetsCameraFocus(),
        DialogRepository.ShortSilence,
        "laughingChest".Animates(1),
        "laughingChest".Says("You've made it? Ha-ha-howww ni-i-ice", "made_it", 1.2f, false, SoundType.Custom2),
        "laughingChest".Animates(11),
        
        DialogRepository.UnscaledSilenceFor(3.6f),
        "laughingChest".Says("Here is your reward!", "reward", 1.5f, false, SoundType.Custom3),
        "laughingChest".Animates(13),
        DialogRepository.UnscaledSilenceFor(1.6f),
        
        "laughingChest".Moves(new Vector3(-1.7f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),
        
        DialogRepository.SilenceFor(0.2f),
        "laughingChest".Says("True hero's reward! Bwaha-ha-blrgh-bl-bl-hah!", "long_laughter", 1.5f, false, SoundType.Laugh),
        "laughingChest".Animates(13),
        DialogRepository.SilenceFor(0.3f),
        "laughingChest".Moves(new Vector3(-1.7f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),
        DialogRepository.SilenceFor(0.3f),
        DialogRepository.RestoreCamera,
        "laughingChest".Moves(new Vector3(-1.8f, 0), 0.2f, 0.4f, LeanTweenType.linear),
        "laughingChest".Animates(15, true),
        DialogRepository.SilenceFor(0.4f),
        "catapult".Executes(x => Delay.For(0.5f, ()=> x.GetComponent<GoldCatapult>().Launch())),
        "catapult2".Executes(x => Delay.For(0.55f, ()=> x.GetComponent<GoldCatapult>().Launch())),
        "catapult3".Executes(x => Delay.For(0.57f, ()=> x.GetComponent<GoldCatapult>().Launch())),
        "laughingChest".Animates(1),
        "laughingChest".DeactivatesPermanently(),
        DialogRepository.ForceEnd
      );
    }

    /// <summary>
    /// Repeat visits are guarded by AcrobatsSavedSeen, which the shared ending sets. That first
    /// branch ends with ForceEnd, so later visits get only the worker's grumble and the imp's
    /// pointer to the magician. On the first visit, without the MachinePartWasTainted choice one
    /// acrobat speaks and GivesGold(1000) pays. With that choice, acrobat and acrobat2 both speak
    /// and the pay is 500. Both versions then fall through to the shared ending:
    /// InvestigateMagiciansWagon, a blackout, wagonDoor, the flag and a save.
    /// </summary>
    private static void AddSavedAcrobats(DialogRepository repo)
    {
      // The two MachinePartWasTainted conditions are logical opposites of the same PlayerChoices
      // check, so on a first visit exactly one reward branch runs.
      var (MachinePartWasTainted, MachinePartWasNotTainted, AcrobatsSavedSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.PlayerChoices.Contain(Choice.MachinePartWasTainted)),
          DialogRepository.Condition(() => DialogRepository.PlayerChoices.Contain(Choice.MachinePartWasTainted) == false),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.AcrobatsSavedSeen)
        );

      // The camera is focused on circusWorker before any check. The repeat branch therefore starts
      // with that focus too, and it restores the camera itself before its ForceEnd skips the
      // shared RestoreCamera.
      repo.AddStageDialogScenario(DialogScenarioId.SavedAcrobats,
        "circusWorker".GetsCameraFocus(),
        AcrobatsSavedSeen.Then(() => new DialogLine[]
        {
          "circusWorker".Says("Thanks, now I have to work. Till the day I die. Great.", "good_luck", 1.9f),
          DialogRepository.ShortSilence,
          "imp".Says("You can't please everyone, lad. Now let's ask our magician 'friend' about that whole ordeal.", "magician_info", 2.9f),
          DialogRepository.ShortSilence,

          DialogRepository.BlackoutFor(1f),
          DialogRepository.RestoreCamera,
          DialogRepository.ForceEnd
        }),
        
        MachinePartWasNotTainted.Then(() => new DialogLine[]
        {
          DialogRepository.ShortSilence,
          "circusWorker".Says("Um...", "um", 0.7f),
          DialogRepository.ShortSilence,

          "acrobat".Says("They are DEAD, and you can't squeeze out a tear now?!", "squeeze_tear", 2.2f),
          DialogRepository.ShortSilence,
          "circusWorker".Says("Squeeze... Like their guts were squeezed?", "squeeze_guts", 1.1f),
          DialogRepository.HeroMovesTo(1, true),
          DialogRepository.ShortSilence,

          "imp".Says("And I thought I was the one with dark humor.", "dark_humor", 1.8f),
          DialogRepository.ShortSilence,
          "acrobat".Says("Don't mind that asshole, I'm very grateful you saved at least one of us.", "passive-aggressive", 2.8f),
          DialogRepository.ShortSilence,
          "circusWorker".Says("Yes, and you can actually get a reward now, since we saved on their month paychecks.", "saved_on", 3.5f),
          DialogRepository.ShortSilence,

          "circusWorker".GivesGold(1000),

          "acrobat".Says("Good Lord, Ben, I hate you.", "hate_you", 1.5f),
          DialogRepository.ShortSilence
        }),

        MachinePartWasTainted.Then(() => new DialogLine[]
        {
          DialogRepository.ShortSilence,
          "circusWorker".Says("Oh no... where's Tom?.", "2_joke_1", 3f),
          DialogRepository.ShortSilence,

          "acrobat".Says("Ben, I'm sorry, he... didn't make it.", "2_joke_2", 2f),
          DialogRepository.ShortSilence,
          "circusWorker".Says("No-o-o-o!!!", "2_joke_3", 3f),
          DialogRepository.ShortSilence,

          "acrobat2".Says("I never thought you two were so close.", "2_joke_4", 2f),
          DialogRepository.ShortSilence,
          "circusWorker".Says("He owed me mone-e-e-y!...", "2_joke_5", 3f),
          DialogRepository.ShortSilence,

          DialogRepository.HeroMovesTo(1, true),
          DialogRepository.ShortSilence,
          "imp".Says("And I thought I was the one without a heart.", "puns_humor", 1.8f),
          DialogRepository.ShortSilence,

          "acrobat".Says("Don't mind that asshole, I'm very grateful you saved us two.", "saved", 2.8f),
          DialogRepository.ShortSilence,
          "circusWorker".Says("Yes, and you can actually get a reward now, since we saved on... this month paycheck.", "2_saved_on", 3.5f),
          DialogRepository.ShortSilence,

          "circusWorker".GivesGold(500),

          "acrobat2".Says("Good Lord, Ben, I hate you.", "hate_you", 1.5f),
          DialogRepository.ShortSilence
        }),
          
        DialogRepository.RestoreCamera,
        "imp".Says("Glad that's done. Now let's ask our magician 'friend' about that whole ordeal.", "magician_info", 3.5f),
        DialogRepository.ShortSilence, 

        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.InvestigateMagiciansWagon),

        DialogRepository.BlackoutFor(1f),
        "wagonDoor".Appears(false),

        DialogRepository.Knowledge(k => k.Dialogs.Circus.AcrobatsSavedSeen = true),
        DialogRepository.ProgressSaves
      );
    }

    /// <summary>
    /// None of the scenarios from here through CircusWagonPigeons reads Stage or any flag. Each
    /// plays the same lines whenever it is triggered.
    /// </summary>
    private static void AddCircusAMArenaEntrance(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusAMArenaEntrance,
        "imp".Says("The show's about to start, but we have things to do beforehand.", "not_yet", 2f)
      );

    /// <summary>
    /// The speaker is the kid_afterMorzok object, not any of the kid objects used by the
    /// stage-based kid scenarios above.
    /// </summary>
    private static void AddCircusAMKidScared(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusAMKidScared,
        "kid_afterMorzok".Says("Magic man laughed. I'm scared.", "scared", 1.3f, true, SoundType.Custom3)
      );

    /// <summary>
    /// The certificate text again, spoken by letter_afterMorzok, followed by the imp's single
    /// groan; no stage branch applies.
    /// </summary>
    private static void AddCircusAMLetter(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusAMLetter,
        "letter_afterMorzok".Says("Meticulously inspected and approved by the Igneous Sigil Brotherhood", "letter", 1.3f),
        DialogRepository.ShortSilence,
        "imp".Says("Ughhh.", "dissaproves", 0.6f)
      );

    private static void AddCircusAMBarrel(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusAMBarrel,
        "imp".Says("Someone helped the kidnappers by spicing up the fodder, remember?", "memo", 2.3f)
      );

    private static void AddCircusWagonConcoctions(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusWagonConcoctions,
        "imp".Says("So he's a dandy man? Neat.", "neat", 1.3f)
      );

    /// <summary>
    /// Reading the plan opens the way to the show. It activates showtime_trigger, permanently
    /// removes circus_AM_Arena, makes arenaDoor appear, sets StopTheMagician, and writes
    /// WagonPlanSeen before saving. CircusAMShowtime reads WagonPlanSeen and repeats the
    /// circus_AM_Arena and arenaDoor steps on later visits.
    /// </summary>
    private static void AddCircusWagonEvilPlan(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusWagonEvilPlan,
        "imp".Says("Ooh, this one looks peculiar!", "peculiar", 1.1f),
        DialogRepository.ShortSilence,
        "imp".Says("Description of a ritual of sorts?..", "ritual_1", 1.2f),
        DialogRepository.ShortSilence,
        "imp".Says("*pages rustling*", "pages_rustling_sound", 1.5f),
        "imp".Says("Ah, yes, <i>of course</i> it's about obtaining eternal life!", "ritual_2", 2.5f),
        DialogRepository.ShortSilence,
        "imp".Says("Main ingredient - a volunteer to get sacrificed in public.", "ritual_3", 1.9f),
        DialogRepository.ShortSilence,
        "imp".Says("Yes. That means 'stabbed to death violently'.", "ritual_4", 1.7f),
        DialogRepository.ShortSilence,
        "imp".Says("Aaaand all other pages are about what he's going to do with his immortality.", "other_pages", 3f),
        DialogRepository.ShortSilence,
        "imp".Says("There's even thoughts of getting double immortality.", "double_immortality", 1.7f),
        DialogRepository.ShortSilence,
        "imp".Says("Sheesh...", "sheesh", 0.8f),

        "showtime_trigger".Activates(),
        "circus_AM_Arena".DeactivatesPermanently(),
        "arenaDoor".Appears(false),
        
        DialogRepository.SetQuestStep(QuestId.UnclesTask, QuestStepId.StopTheMagician),
        
        DialogRepository.Knowledge(k => k.Dialogs.Circus.WagonPlanSeen = true),
        DialogRepository.ProgressSaves
      );

    /// <summary>
    /// Unconditional; the imp links the wagon back to the zoo goo, but no flag or stage is read or
    /// written here.
    /// </summary>
    private static void AddCircusWagonGoo(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusWagonGoo,
        "imp".Says("Remember that goo back in the zoo?", "goo", 1.3f),
        DialogRepository.ShortSilence,
        "imp".Says("Looks like we've found the source.", "source", 1.2f),
        DialogRepository.ShortSilence,
        "imp".Says("This Magician definitely has more than one trick up his sleeve.", "trick", 1.3f)
      );

    private static void AddCircusWagonPigeons(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusWagonPigeons,
        "imp".Says("That's A LOT of pigeons. Some of them are still alive.", "lots_of_pigeons", 1.3f),
        DialogRepository.ShortSilence,
        "imp".Says("Some.", "some", 0.6f)
      );

    /// <summary>
    /// Once PaperDragonDefeated is set, the scenario ends immediately. Otherwise, with
    /// WagonPlanSeen set, the imp line plays and the arena entry steps run. If neither flag is set
    /// there are no lines at all, so triggering it before the plan has been read does nothing.
    /// </summary>
    private static void AddCircusAMShowtime(DialogRepository repo)
    {
      // WagonPlanSeen is written by CircusWagonEvilPlan. PaperDragonDefeated belongs to the
      // UndefeatableChallenge knowledge rather than the circus knowledge, and nothing in this
      // class writes it.
      var (WagonPlanSeen, PaperDragonDefeated) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.WagonPlanSeen),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.PaperDragonDefeated)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusAMShowtime,

        PaperDragonDefeated.Then(() => new DialogLine[]
        {
          DialogRepository.ForceEnd
        }),
        
        WagonPlanSeen.Then(() => new DialogLine[]
        {
          "imp".Says("To Arena we go! Show must go on!", "to_arena", 1.5f),

          "circus_AM_Arena".DeactivatesPermanently(),
          "arenaDoor".Appears(false)
        })
      );
    }

    /// <summary>
    /// Unconditional line for the emptied zoo; it plays the same at every stage.
    /// </summary>
    private static void AddCircusAMZoo(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusAMZoo,
        "imp".Says("Nah, there's nothing there but old cages now.", "old_cages", 1.6f)
      );

    /// <summary>
    /// Boss intro. Crowd reactions come from separate tribune objects, interleaved with the
    /// magician's lines and the soffits animations. After the taunts it records
    /// CircusBossFightIntroSeen in Choices.MidgetCaves with AddUnique, so a replay does not add the
    /// choice twice. The respawn scenario checks that choice through PlayerChoices. Soffits and
    /// wagonDoor are then removed permanently, the magician turns hostile, and progress saves
    /// without position, after the choice has been written.
    /// </summary>
    private static void AddCircusMagicianBossFightStart(DialogRepository repo) =>
      repo.AddStageDialogScenario(DialogScenarioId.CircusMagicianBossFightStart,

        "cameraFocus".GetsCameraFocus(),
        DialogRepository.ShortSilence,

        "magician".Animates(1),
        DialogRepository.SilenceFor(1f),

        "leftTribuneBottom".Says("<wave>Woaaaaaah!", "crowd_aw", 1.5f, false),
        "rightTribuneTop".Says("<wave>Oooooohh!", "crowd_ooh", 1.5f),
        DialogRepository.ShortSilence,
        "centerTribuneTop".Says("<wave>AAAAAAAHHHH!", "crowd_ahhh", 1.5f, false),
        "leftTribuneTop".Says("<wave>UWAAAAAAAH!", "crowd_ough", 2f),
        DialogRepository.SilenceFor(1.5f),

        "soffits".Animates(5),

        DialogRepository.ShortSilence,
        "magician".Says("Annnddd noow, it's time for MY LAST performance!", "for_last_permormance", 3f, false),
        DialogRepository.SilenceFor(1.5f),
        "centerTribuneBottom".Says("<bounce>*gasps*", "crowd_gasp", 2f, false),
        "leftTribuneTop".Says("...", "crowd_silence", 2f, false),
        "rightTribuneBottom".Says("...", "crowd_silence2", 2f, false),
        DialogRepository.SilenceFor(2.5f),

        "magician".Says("...I need a brave helper from the audience!", "need_a_helper", 3f, false),
        DialogRepository.SilenceFor(2),

        "rightTribuneTop".Says("<incr>Oooohhhhh!", "crowd_oooh", 1.5f, false),
        "centerTribuneTop".Says("<wave>*rumble*", "crowd_rumble", 1f, false),
        "leftTribuneBottom".Says("<dangle>Who will it be?~", "crowd_who", 1.5f, false),
        DialogRepository.SilenceFor(1.5f),

        DialogRepository.HeroMovesTo(1, true),
        "soffits".Animates(2),
        DialogRepository.SilenceFor(1f),

        "magician".Says("So you are the lucky... FOOL!", "lucky_fool", 2f),
        DialogRepository.ShortSilence,
        "magician".Shouts("...WHO SHALL GRANT ME THE ETERNAL LIFE!!!", "grant_eternal_life", 3f),
        "soffits".Animates(6),
        DialogRepository.ShortSilence,

        DialogRepository.RestoreCamera,
        "imp".Says("Wow, so much attitude for a peasant pleaser.", "so_much_attitude", 2f, false),
        DialogRepository.ImpDisagrees(true),
        "magician".Shouts("THE AUDACITY!", "audacity", 1.2f),
        DialogRepository.ShortSilence,
        "magician".Shouts("HOW DARE YOU!!!", "how_dare_you", 2f),
        DialogRepository.ShortSilence,

        DialogRepository.Knowledge(k => k.Choices.MidgetCaves.AddUnique(Choice.CircusBossFightIntroSeen)),

        "soffits".DeactivatesPermanently(),
        "wagonDoor".DeactivatesPermanently(),
        "magician".BecomesHostile(true),
        DialogRepository.ProgressSavesWithoutPosition
      );

    /// <summary>
    /// Order decides the outcome. Before the intro choice exists, the scenario ends immediately. If
    /// the magician is already defeated, it removes bossSpawn permanently and ends. Otherwise it
    /// removes startDialogZone permanently and activates bossSpawn. Example: with
    /// CircusBossFightIntroSeen recorded and MagicianDefeated false, the first two branches are
    /// skipped, startDialogZone goes, and bossSpawn is activated.
    /// </summary>
    private static void AddCircusMagicianBossFightOnRespawn(DialogRepository repo)
    {
      // CircusBossFightIntroNotSeen holds while PlayerChoices lacks CircusBossFightIntroSeen. In
      // this class that choice is added only by CircusMagicianBossFightStart.
      var (BossDefeated, BossNotDefeated, CircusBossFightIntroNotSeen) =
        (
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.MagicianDefeated),
          DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.Circus.MagicianDefeated == false),
          DialogRepository.Condition(() => DialogRepository.PlayerChoices.Contain(Choice.CircusBossFightIntroSeen) == false)
        );

      repo.AddStageDialogScenario(DialogScenarioId.CircusMagicianBossFightOnRespawn,
        CircusBossFightIntroNotSeen.Then(() => new DialogLine[]
        {
          DialogRepository.ForceEnd
        }),

        BossDefeated.Then(() => new DialogLine[]
        {
          "bossSpawn".DeactivatesPermanently(),
          DialogRepository.ForceEnd
        }),
        
        "startDialogZone".DeactivatesPermanently(),

        BossNotDefeated.Then(() => new DialogLine[]
        {
          "bossSpawn".Activates()
        })
      );
    }

    /// <summary>
    /// Victory scene. It first creates an achievement update entity for DefeatMagician with 1, then
    /// waits 8 through UnscaledSilenceFor before the crowd cheers. The imp fades to opacity 0.4 as
    /// in the gate scene. Both player answers lead to the same result: CoinOfBrokenPromise is lost,
    /// ProgressOverridesAtChallengeStart and ProgressSavesWithoutPosition run in that order, then
    /// BlackoutFor(2), the portal activates and the scenario ends. Only the lines before that
    /// differ; the silent answer adds the imp's grumbling and a second treason warning.
    /// </summary>
    private static void AddCircusMagicianBossFightEnd(DialogRepository repo)
    {
      repo.AddStageDialogScenario(DialogScenarioId.CircusMagicianBossFightEnd,
        DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.DefeatMagician, 1)),
        DialogRepository.UnscaledSilenceFor(8),

        "leftTribuneBottom".Says("<wave>WOOOOOOO!", "crowd_ahhh", 4f, false),
        "rightTribuneTop".Says("<dangle>HUUURRRRAAAAYYY!", "crowd_hurray", 4.5f, false),
        "leftTribuneBottom".PlaysAudio("magician_crowdScared"),
        DialogRepository.ShortSilence,
        "centerTribuneTop".Says("<wave>WOAAAAAH!", "crowd_oough", 4f, false),
        "leftTribuneTop".Says("<dangle>YAAAAAAAAAAAAAY!", "crowd_yeah", 3f, false),
        "rightTribuneBottom".Says("<dangle>*cheers*", "crowd_cheer", 2.5f, false),
        "rightTribuneBottom".PlaysAudio("magician_crowdLaugh_rnd2"),
        DialogRepository.ShortSilence,
        "centerTribuneBottom".Says("<wave>OOOOOYEEEAAAHHHH", "crowd_ou_yeah", 4f, false),

        DialogRepository.SilenceFor(1.5f),

        "imp".Says("Good, now let's get out before the crowd asks for autographs!", "imp_well_done", 2.2f),
        DialogRepository.ShortSilence,

        "counselor".GetsCameraFocus(),
        "counselor".Says("Well done, citizen! Approach!", "couns_well_done", 1.8f),
        DialogRepository.ShortSilence,
        DialogRepository.RestoreCamera,

        "imp".Says("Ugh, not now!", "ur_up_kid", 1.2f),
        DialogRepository.ShortSilence,
        "imp".Says("Trust me, it won't end well. Don't take any candies they offer.", "ur_up_kid_2", 2.5f),
        DialogRepository.ShortSilence,

        DialogRepository.ImpSnapsFingers(false),
        DialogRepository.ImpChangesOpacity(0.4f, 0.75f, false),
        DialogRepository.ShortSilence,

        DialogRepository.HeroMovesTo(1, true),
        DialogRepository.ShortSilence,

        "counselor".Says("The Brotherhood expresses its deep gratitude for neutralizing a dangerous criminal.", "gratitude", 3.1f),
        DialogRepository.ShortSilence,
        "counselor".Says("However, the use of clearly illegal artifacts has been witnessed.", "illegal_artifacts", 2.8f),
        DialogRepository.ShortSilence,
        "counselor".Says("Thus, please submit all items of magical nature in your possession for inspection.", "submit_items", 3f),
        DialogRepository.ShortSilence,
        "counselor".Says("You will be spared of the repercussions for their usage in these exceptional circumstances...", "will_be_spared", 3.2f),
        DialogRepository.ShortSilence,
        "counselor".Says("...as a reward for your brave service.", "reward", 1.7f),
        DialogRepository.ShortSilence,
        "counselor".Says("But, of course, all the uncertified hazards will be eliminated.", "hazards_eliminated", 2f),

        DialogRepository.ShortSilence,
        "imp".Says("Pssst, 'I just can't let that happen'.", "imp_cant_let_happen", 2f),
        DialogRepository.ShortSilence,
        
        "player".SaysOneOf(new PlayerLine[]
        {
          "Uh... I just can't let that happen!".ToPlayerLine("hero_cant_let_happen", () => new DialogLine[]
          {
            "counselor".Shouts("The resistance to the inspection is considered treason!", "treason", 2f),
            DialogRepository.ShortSilence,
            "counselor".Shouts("CEASE HIM!", "get_him", 1f),
            DialogRepository.ShortSilence,
            "player".LosesItem(ItemPrototypeId.CoinOfBrokenPromise),
            "counselor".Says("You will be put in the Uwor prison until clarification...", "put_in_uwor_prison", 3f, false),
            DialogRepository.ImpOu(false),
            "imp".Says("UWOR PRISON?! Isn't that THE most secure magic jail inside of...", "uwor_prison", 3.5f),
            DialogRepository.ProgressOverridesAtChallengeStart,
            DialogRepository.ProgressSavesWithoutPosition,
            DialogRepository.BlackoutFor(2),

            "portal".Activates(),
            DialogRepository.ForceEnd
          }),

          "(keep silent and to nothing)".ToPlayerLine("passive_agressive_to_imp", () => new DialogLine[]
          {
            "counselor".Shouts("Don’t keep us waiting, citizen. We’ve got more important things to do.", "impatient_dudes", 3f),
            DialogRepository.ShortSilence,
            "imp".Says("<fade>Of course, why listen to the wise <i>me</i> when you can play Albert instead?</fade>", "pretend_albie", 3.1f),
            DialogRepository.ShortSilence,
            "imp".Says("<fade>Dummy.</fade>", "dummy", 1.5f),
            DialogRepository.ShortSilence,
            "counselor".Shouts("Disobedience to the orders of the Brotherhood is considered treason.", "still_treason", 2.3f),
            DialogRepository.ShortSilence,
            "counselor".Shouts("CEASE HIM!", "get_him", 1f),
            DialogRepository.ShortSilence,
            "player".LosesItem(ItemPrototypeId.CoinOfBrokenPromise),
            "counselor".Says("You will be put in the Uwor prison until clarification...", "put_in_uwor_prison", 2.9f, false),
            DialogRepository.ImpOu(false),
            "imp".Says("UWOR PRISON?! Isn't that THE most secure magic jail inside of...", "uwor_prison", 3f),
            DialogRepository.ProgressOverridesAtChallengeStart,
            DialogRepository.ProgressSavesWithoutPosition,
            DialogRepository.BlackoutFor(2),

            "portal".Activates(),
            DialogRepository.ForceEnd
          })
        }));
    }
  }
}
