/*
 * Registers the uncle's farewell cutscene as a stage dialog scenario in a DialogRepository. The
 * scenario pairs a condition on the player's stored Backyard dialog stage with a short door-shout
 * sequence, followed by the full farewell: hero movement, a progress save, the uncle's lines, the
 * coin hand-over and a quest step change. Near its end the full sequence writes UnclesFarewellSeen
 * into the player's knowledge, the very value the condition tests, then blacks out, deactivates
 * the uncle and the dialog zone, and saves again.
 */
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using CodeBase.Gameplay.Quests;
using Data.Knowledge.Dungeons.Backyard;
using static Assets.CodeBase.StaticData.Dialogs.ScenarioExtensions;
using static Assets.CodeBase.StaticData.Dialogs.Speakers;
using static Assets.CodeBase.StaticData.Repositories.DialogRepository;

namespace StaticData.Dialogs.Backyard
{
  public class Backyard
  {
    /// <summary>
    /// Adds each Backyard dialog to the repository; the uncle's farewell is the only one registered
    /// here.
    /// </summary>
    public static void AddTo(DialogRepository repo)
    {
      AddUnclesFarewell(repo);
    }

    static void AddUnclesFarewell(DialogRepository repo)
    {
      // The anonymous type only gives the condition a readable name. The lambda reads
      // Player.Knowledge each time it is evaluated rather than at registration, so it sees the
      // stage written by the Knowledge step near the end of the sequence.
      var onlyOnce = new { UnclesFarewellSeen = Condition(() => Player.Knowledge.Dialogs.Backyard.Stage == BackyardDialogStage.UnclesFarewellSeen) };

      // Order matters here: the coin is given before the quest step moves to GoToGreedfortCircus,
      // and the seen stage is recorded before the final ProgressSaves, so that last save includes
      // it. The first save, right after the hero moves, comes before any of these changes.
      repo.AddStageDialogScenario(DialogScenarioId.UnclesFarewell, onlyOnce.UnclesFarewellSeen.Then(() => new[]
      {
        HeroMovesBackFor(0.01f),
        Door.Shouts("Get out! And keep your eyes peeled!", "Get_out_eyes_peeled", 2f, sound:SoundType.Default), 
        ForceEnd
      }), HeroMovesTo(unitBasedPosition: 1), HeroMovesBackFor(0.01f), ProgressSaves, Silence,
      Uncle.Shouts("I've had enough!", "had_enough", 1.8f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("And you've been arsing around for far too long!", "useless_far_too_long", 2.7f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("A circus is coming to Greedfort Bay to put on a show.", "circus_in_greedfort", 1.9f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("Those Brotherhood gobshites sure will be there.", "brotherhood_as_well", 3.2f, sound: SoundType.Default), ShortSilence,
      Uncle.Shouts("'To ensure peace and safety', <shakeall a=0.15>my eye!</shakeall>", "ensure_piece_and_safety", 2.6f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("Now you have to convince them...", "have_to_convince", 1.3f, sound: SoundType.Default),
      Uncle.Says("that you can't wait to join their rotten Brotherhood.", "eager_to_join", 2.1f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("Give them this Coin of Broken Promise as your entrance fee.", "take_the_coin", 2.6f, sound: SoundType.Default), ShortSilence,
      Uncle.Gives(ItemPrototypeId.CoinOfBrokenPromise), SetQuestStep(QuestId.UnclesTask, QuestStepId.GoToGreedfortCircus), ShortSilence,
      Uncle.Says("They’ll destroy it, no doubt.", "no_doubt", 1.5f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("Thus, we'll <shakeall a=0.15>bring those bastards down once and for all!</shakeall>", "tear_them_down", 3f, sound: SoundType.Default), UnskippableSilence,
      Uncle.Says("Boy, that Imp in the Bag will have your back.", "imp_old_friend", 2.8f, sound: SoundType.Default), ShortSilence, ImpSnapsFingers(), ShortSilence, 
      Uncle.Says("And you, Imp, make sure that the Coin is not lost on the way.", "coin_on_time", 2.8f, sound: SoundType.Default), ShortSilence,
      Uncle.Says("Now go, and don't come back till you make me proud!", "make_me_proud", 3f, sound: SoundType.Default), 
      Knowledge((KnowledgeWrapper x) => x.Dialogs.Backyard.Stage = BackyardDialogStage.UnclesFarewellSeen), ShortSilence, Blackout, Uncle.DeactivatesPermanently(), DeactivateDialogEnterZone,
      ProgressSaves);
    }
  }
}
