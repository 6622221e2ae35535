/*
 * Registers the stage dialog scenarios for the challenge's second level and the level beneath it.
 * Each static method passes DialogRepository.AddStageDialogScenario a scenario id followed by an
 * ordered list of steps: speech, silences, camera and hero-movement control, actor activation and
 * saves. Some scenarios open with a Condition whose Then supplies its own step list, so one id can
 * play different content depending on player state. The door scenario writes a JammedDoorSeen flag
 * through a Knowledge step, and the floor-break and jammed-door scenarios read a flag of that
 * name. The artifact scenario checks for the BonePrism item that the pickup scenario gives, and
 * the methods keep no state of their own.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using View.TechArt.PostProcessing.Blur;
using View.TechArt.PostProcessing.ChromaticAberration;
using UnityEngine;

#pragma warning disable 0219
namespace StaticData.Dialogs.UndefeatableChallenge {
   public partial class UndefeatableChallenge {
      #region [Methods]

      /// <summary>
      /// Two imp lines separated by the shared ShortSilence step; nothing here blocks hero
      /// movement, so there is nothing to release afterwards.
      /// </summary>
      private static void AddChallenge1LvlExit(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.Challenge1LvlExit,
            "imp".Says("I've heard so many rumours about this place! Death defying willpower, pitting wits!", "wtf_1", 1.9f),
            DialogRepository.ShortSilence,
            "imp".Says("And we get this instead?", "wtf_2", 1.5f));
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Both Says calls pass false as the fourth argument, unlike most imp lines here, and a fixed
      /// 0.2f silence sits between them instead of the shared ShortSilence.
      /// </summary>
      private static void AddChallenge2LvlDecorStart(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlDecorStart,
            "tablet".Says("Do not disappoint me!", "tablet", 1.9f, false),
            DialogRepository.SilenceFor(0.2f),
            "scribble".Says("Screw Mandrik!", "scribble", 1.1f, false));
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// The Knowledge step comes after the spoken line, so the flag is set only once the scenario
      /// reaches that step, not when it starts.
      /// </summary>
      private static void AddChallenge2LvlDoor(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlDoor,
            "imp".Says("Huh. It's jammed.", "locked", 1.2f),
            DialogRepository.Knowledge(x => x.Knowledge.DialogKnowledge.UndefeatableChallenge.JammedDoorSeen = true),
            DialogRepository.ShortSilence);
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Step order matters here: movement is blocked and the camera moved to "cameraFocus" before
      /// "floorBreak" activates and plays audio, and a 6f unscaled silence separates that from
      /// RestoreCamera. Movement is released between the two imp lines, and both zones are
      /// deactivated permanently before ProgressSaves, which is the final step.
      /// </summary>
      private static void AddChallenge2FloorBreak(DialogRepository repo) {
         // The lambda is true when JammedDoorSeen is false, and the list given to Then holds only
         // ForceEnd, so the floor-break sequence is tied to the door flag having been set.
         var jammedDoorNotSeen = DialogRepository.Condition(() => !DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.JammedDoorSeen);
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2FloorBreak,
            jammedDoorNotSeen.Then(() => new [] { DialogRepository.ForceEnd }),
            DialogRepository.BlockHeroMovement,
            "cameraFocus".GetsCameraFocus(),
            DialogRepository.UnskippableSilence,
            "floorBreak".Activates(),
            "floorBreak".PlaysAudio(),
            DialogRepository.UnscaledSilenceFor(6f),
            DialogRepository.RestoreCamera,
            DialogRepository.ShortSilence,
            "imp".Says("Woaah! You've seen what I've seen?", "wtf", 1.9f),
            DialogRepository.ShortSilence,
            DialogRepository.ReleaseHeroMovement,
            "imp".Says("Let's check it out!", "floorbreakcheck", 1.2f),
            "dialogZone".DeactivatesPermanently(),
            "floorBreak".DeactivatesPermanently(),
            DialogRepository.ProgressSaves);
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Starts with a silence and ImpOu before any speech; ReleaseHeroMovement sits between the
      /// two lines, so the hero can move during the second one, and this scenario has no
      /// BlockHeroMovement of its own.
      /// </summary>
      private static void AddChallengeUnderLvlEntrance(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.ChallengeUnderLvlEntrance,
            DialogRepository.ShortSilence,
            DialogRepository.ImpOu(),
            "imp".Says("This might be a way out you've craved.", "change_1", 1.5f),
            DialogRepository.ShortSilence,
            DialogRepository.ReleaseHeroMovement,
            "imp".Says("Those trials sucked anyways.", "change_2", 1.1f),
            DialogRepository.ShortSilence);
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// One sentence split across two Says calls, "here_1" and "here_2", with movement released in
      /// the pause between them.
      /// </summary>
      private static void AddChallengeUnderLvlHalf(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.ChallengeUnderLvlHalf,
            "imp".Says("Something tells me Mandrik doesn't know we're here...", "here_1", 1.5f),
            DialogRepository.ShortSilence,
            DialogRepository.ReleaseHeroMovement,
            "imp".Says("...wherever 'here' might be.", "here_2", 1.3f));
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// All three lines and their silences come before "tentacle".BecomesHostile(), which is the
      /// last step, so the actor turns hostile only after the speech.
      /// </summary>
      private static void AddChallengeUnderLvlMonster(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.ChallengeUnderLvlMonster,
            DialogRepository.ShortSilence,
            "imp".Says("Look! Underneath it!", "has_smth_1", 1.2f),
            DialogRepository.ShortSilence,
            "imp".Says("It's guarding something!", "has_smth_2", 1.2f),
            DialogRepository.ShortSilence,
            "imp".Says("I want it! <shakeall a=0.15>Give-give-give</shakeall>!", "kill", 1.5f),
            DialogRepository.ShortSilence,
            "tentacle".BecomesHostile());
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Two outcomes under one id, chosen by whether the player already holds the prism.
      /// </summary>
      private static void AddChallengeUnderLvlArtifact(DialogRepository repo) {
         // PlayerHas checks ItemPrototypeId.BonePrism, the same id that "prismOnGround" gives in
         // the pickup scenario. The list given to Then releases movement, shows the door,
         // permanently removes "darkness" and "dialogZone", and closes with ForceEnd. The steps
         // after the guard block movement and ask the player to pick the item up.
         var playerHasArtifact = DialogRepository.Condition(() => DialogRepository.PlayerHas(ItemPrototypeId.BonePrism));
         repo.AddStageDialogScenario(DialogScenarioId.ChallengeUnderLvlArtifact,
            playerHasArtifact.Then(() => new []  {
               DialogRepository.ReleaseHeroMovement,
               "door".Appears(false),
               "imp".Says("Oh, an ancient Flesh and Blood device used to control... stuff.", "flesh_blood", 2.1f),
               DialogRepository.ShortSilence,
               "imp".Says("I think I can put it to a good use, lemme try.", "trying_device", 1.7f),
               "darkness".DeactivatesPermanently(),
               "dialogZone".DeactivatesPermanently(),
               DialogRepository.ForceEnd
            }),
            DialogRepository.BlockHeroMovement,
            "imp".Says("Oi, pick it up, I really want to take a closer look at that thing.", "go_back", 2.7f),
            DialogRepository.ShortSilence);
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// The hero is moved first with HeroMovesTo(1, true). Then the ground prism is deactivated
      /// and the item granted before the "bonePrism" actor appears. It stays up through two
      /// consecutive UnskippableSilence steps and an UnskippableShortSilence around its
      /// disappearance. ProgressSaves comes last, after the grant and both permanent deactivations.
      /// </summary>
      private static void AddChallengeUnderLvlArtifactPickup(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.ChallengeUnderLvlArtifactPickup,
            DialogRepository.HeroMovesTo(1, true),
            "prismOnGround".DeactivatesPermanently(),
            "prismOnGround".Gives(ItemPrototypeId.BonePrism),
            DialogRepository.ShortSilence,
            "bonePrism".Appears(),
            DialogRepository.UnskippableSilence,
            DialogRepository.UnskippableSilence,
            "bonePrism".Disappears(),
            DialogRepository.UnskippableShortSilence,
            DialogRepository.ImpSnapsFingers(false),
            "imp".Says("Ooh, shiny!", "shiny", 1.2f),
            DialogRepository.ShortSilence,
            "bonePrism".DeactivatesPermanently(),
            DialogRepository.ProgressSaves);
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// The camera is focused on "trapJammedFocus" and restored inside the same guarded list, so
      /// neither branch leaves it moved.
      /// </summary>
      private static void AddChallenge2LvlJammedDoor(DialogRepository repo) {
         // When JammedDoorSeen is true, the Then list plays the explanation; ImpOu is the only
         // step outside the guard.
         var jammedDoorSeen = DialogRepository.Condition(() => DialogRepository.Player.Knowledge.Dialogs.UndefeatableChallenge.JammedDoorSeen);
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlJammedDoor,
            jammedDoorSeen.Then(() => new []  {
               DialogRepository.ShortSilence,
               "imp".Says("Oh.", "door_jammed_1", 0.9f),
               DialogRepository.ShortSilence,
               "imp".Says("It wasn't an exit.", "door_jammed_2", 1.2f),
               "trapJammedFocus".GetsCameraFocus(),
               DialogRepository.ShortSilence,
               "imp".Says("And that's why that door was jammed.", "door_jammed_3", 1.6f),
               DialogRepository.ShortSilence,
               DialogRepository.RestoreCamera
            }),
            DialogRepository.ImpOu());
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Every mandrik line passes true and SoundType.Custom1, and "mandrik".Animates(1, false)
      /// runs before the first of them. The closing imp line keeps its shake and fade markup inside
      /// the string.
      /// </summary>
      private static void AddChallenge2LvlJammedDoorRoomStart(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlJammedDoorRoomStart,
            "mandrik".Animates(1, false),
            "mandrik".Says("I see it took you some time to catch your breath after last Trial.", "restore_1", 2.7f, true, SoundType.Custom1),
            DialogRepository.ShortSilence,
            "mandrik".Says("I'd rather the experiment didn't end here.", "restore_2", 1.5f, true, SoundType.Custom1),
            DialogRepository.ShortSilence,
            "mandrik".Says("Please, do not disappoint me.", "plenty_time_2", 1.2f, true, SoundType.Custom1),
            DialogRepository.ShortSilence,
            DialogRepository.ImpOu(),
            "imp".Says("<shake a=0.1><fade>His arrogance is really testing my patience</fade></shake>.", "arrogant_1", 2.3f)
         );
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Ends with "mandrik".Animates(4, true) followed by DeactivatesPermanently, so the actor is
      /// removed only after that animation step has been issued.
      /// </summary>
      private static void AddChallenge2LvlJammedDoorRoomMid(DialogRepository repo) {
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlJammedDoorRoomMid,
            DialogRepository.ShortSilence,
            "mandrik".Says("Subject seems to have lost its disobedience.", "lab_rat_1", 2.4f, true, SoundType.Custom1),
            DialogRepository.ShortSilence,
            "mandrik".Says("You are turning out to be a very useful lab rat.", "lab_rat_2", 2.3f, true, SoundType.Custom1),
            DialogRepository.ImpOu(),
            DialogRepository.ShortSilence,
            "imp".Says("<shake a=0.1><fade>Buy me more time - I've almost figured out how to use that thing</fade></shake>.", "arrogant_2", 2.9f),
            DialogRepository.ShortSilence,
            "mandrik".Animates(4, true),
            "mandrik".DeactivatesPermanently()
         );
      }

      #endregion

      #region [Methods]

      /// <summary>
      /// Movement is blocked first, and the camera alternates between "trapsFocus" and "mandrik" as
      /// the lines progress. ImpGrowsUp and the "bonePrism" appearance precede the activation of
      /// "transformation". The 6f and 1f unscaled silences separate the shouted lines from the
      /// prism's removal. RestoreCamera runs before the cleanup steps, and ProgressSaves is last.
      /// </summary>
      private static void AddChallenge2LvlTrapsActivate(DialogRepository repo) {
         // Each of the six Executes steps casts its lambda to Action<DialogActorController> to
         // give it a delegate type. It then looks up one component in the "transformation" actor's
         // children with GetComponentInChildren, and the ?. operator skips With when that lookup
         // returns null. With sets the component's enabled, Enabled or Active member to false. All
         // six run before "transformation".DeactivatesPermanently().
         repo.AddStageDialogScenario(DialogScenarioId.Challenge2LvlTrapsActivate,
            DialogRepository.BlockHeroMovement,
            "mandrik".Animates(1, false),
            "trapsFocus".GetsCameraFocus(),
            DialogRepository.ShortSilence,
            "mandrik".GetsCameraFocus(),
            "mandrik".Says("You continue to endure my most intricate challenges...", "lab_rat_2", 2.1f, true, SoundType.Custom1),
            "imp".Says("<shake a=0.1><fade>'Intricate'?..</fade></shake>", "whisper", 2.7f, false, SoundType.Custom1),
            DialogRepository.RestoreCamera,
            DialogRepository.ShortSilence,
            "imp".Says("Hey, bud? I think I've had enough of his blabber!", "enough", 2.1f),
            DialogRepository.ShortSilence,
            "imp".Says("So... It's MY turn to have fun!", "my_turn", 1.8f),
            DialogRepository.ImpGrowsUp(false),
            "trapsFocus".GetsCameraFocus(),
            "bonePrism".Appears(),
            "mandrik".Says("What? What do you have there?!", "mine_1", 1.7f, false, SoundType.Custom2),
            DialogRepository.ShortSilence,
            DialogRepository.UnskippableShortSilence,
            "transformation".Activates(),
            "mandrik".GetsCameraFocus(),
            "mandrik".Shouts("No. No! Those are mine!", "mine_2", 2.1f, true, SoundType.Fear),
            DialogRepository.UnscaledSilenceFor(6f),
            "mandrik".Says("Give it back!", "give_back", 2.5f, true, SoundType.Fear),
            "trapsFocus".GetsCameraFocus(),
            "bonePrism".Disappears(),
            DialogRepository.UnscaledSilenceFor(1f),
            "bonePrism".DeactivatesPermanently(),
            DialogRepository.ShortSilence,
            DialogRepository.RestoreCamera,
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<Animator>()?.With(x => x.enabled = false); })),
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<ChromaticAberrationSettings>()?.With(x => x.Enabled = false); })),
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<RadialBlurPostEffectService>()?.With(x => x.Active = false); })),
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<ColorGradingPostEffectService>()?.With(x => x.Active = false); })),
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<BoxBlurPostEffectService>()?.With(x => x.Active = false); })),
            "transformation".Executes((Action<DialogActorController>)(a => { a.GetComponentInChildren<ScreenDistortionPostEffectService>()?.With(x => x.Active = false); })),
            "transformation".DeactivatesPermanently(),
            DialogRepository.ProgressSaves);
      }

      #endregion
   }
}
