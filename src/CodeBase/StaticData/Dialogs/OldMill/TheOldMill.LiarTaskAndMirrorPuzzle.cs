/*
 * Builds two pieces of scripted dialog for the old mill as static data: the untransformed liar's
 * introduction with its quest offer, and the option menu shown when examining the mirror puzzle.
 * Each branch nests its follow-up lines in a lambda, so a branch's array is built only when that
 * lambda is invoked, not when the outer array is built. Dialog steps also write to the shared
 * knowledge model, set quest steps, move items and trigger actors looked up by string names such
 * as "door" or "puzzleVariants". The caller supplies the predicates that choose which branches are
 * offered, and these predicates are the only input.
 */
using System;
using Assets.CodeBase.Gameplay.Dialogs.StageDialogs;
using static Assets.CodeBase.Gameplay.Dialogs.StageDialogs.Speech;
using Assets.CodeBase.Model;
using Assets.CodeBase.StaticData.Dialogs;
using Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers.StageDialogs;
using Assets.Entitas;
using CodeBase.Gameplay.Quests;
using CodeBase.View.Components;
using Gameplay.Dialogs.StageDialogs;
using View.Controllers.Items.Trade;

namespace CodeBase.StaticData.Dialogs.OldMill
{
  public partial class TheOldMill
  {
    /// <summary>
    /// Holds the liar's quest dialog as a single static factory with no instance state.
    /// </summary>
    public class LiarTask
    {
      /// <summary>
      /// Returns the opening exchange as a flat array. Two liar lines and the knowledge flag
      /// UntransformedLiarIntroSeen come first and do not depend on either predicate. Then come two
      /// blocks, each passed through Then with its own predicate. The blocks are almost identical,
      /// but only the playerHasPart block offers the hand-over answer. Nothing here makes the two
      /// predicates exclusive, so keeping them consistent is up to the caller.
      /// </summary>
      public static DialogLine[] Intro(Func<bool> playerHasNoPart, Func<bool> playerHasPart)
      {
        // Within each block, the accept branch sets UntransformedLiarQuestAgreed only after the
        // imp's warning, just before moving the quest to BringDetailToTheLiar. The skip branch
        // sets the same flag as its very first step. The reject branches set no flags and end with
        // ForceEnd. So declining leaves UntransformedLiarQuestAgreed unset, while skipping or
        // accepting sets it. In the hand-over branch, the flags, the achievement update
        // (BringPartToBetrayer, amount 1) and the removal of StormForest3PuzzlePart all run before
        // the liar reacts. The door is focused and opened, and the quest jumps to
        // ExploreSecretRoom instead of BringDetailToTheLiar. ProgressSaves comes after all of
        // these changes and after RestoreCamera, and ForceEnd closes the dialog.
        return new[]
        {
          "untransformedLiar".Says("To hell with Headmaster!", "intro_expo_1", seconds: 1.3f),
          DialogRepository.ShortSilence,
          "untransformedLiar".Says("If he's so mighty, he could go and fix it himself!", "intro_expo_2", seconds: 1.6f),
          DialogRepository.ShortSilence,
          DialogRepository.Knowledge((KnowledgeWrapper x) => x.Dialogs.OldMill.UntransformedLiarIntroSeen = true),
          playerHasNoPart.Then(() => new DialogLine[]
          {
            "player".SaysOneOf(
              "You have problem with repairs as well?".ToPlayerLine("intro_accept_1", () => new DialogLine[]
              {
                "untransformedLiar".Says("<i>As well</i>?!", "intro_a_1_expo_1", seconds: 1f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Nothing is working, when that damn Raven sits on all the parts!", "intro_a_1_expo_2", seconds: 2.1f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("If you want to get back at that feather bastard...", "intro_a_1_expo_3", seconds: 2.2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("I might know how to get to his golden boy's juicy secret.", "intro_a_2_expo_4", seconds: 2.8f),
                DialogRepository.ShortSilence,
                "player".SaysOneOf(
                  "I'm listening.".ToPlayerLine("intro_accept_2", () => new DialogLine[]
                  {
                    "untransformedLiar".Says("You, buckethead, find me the missing part of this array.", "intro_a_2_expo_1", seconds: 3.2f),
                    DialogRepository.ShortSilence,
                    "untransformedLiar".Says("And I'll tell you what you want to know.", "intro_a_2_expo_2", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Deal. But if you try anything funny, my buddy ain't gonna be happy about it.", "intro_a_2_warning", seconds: 3.3f),
                    DialogRepository.ShortSilence,
                    DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                    DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.BringDetailToTheLiar)
                  }),
                "Nope, not interested. Good luck with whatever it is you do.".ToPlayerLine("intro_reject_2", () => new DialogLine[]
                {
                  DialogRepository.ShortSilence,
                  "untransformedLiar".Says("Then go choke on a bag of feathers!", "intro_r_2_answer", seconds: 2.2f),
                  DialogRepository.ShortSilence,
                  DialogRepository.ForceEnd
                })
                )
              }),
              "Spare my time and tell what do you need.".ToPlayerLine("intro_skip_1", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Sheesh, fine, buckethead!", "intro_s_1_expo_1", seconds: 1.2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Find the missing part of this array - get reward.", "intro_s_1_expo_2", seconds: 2.6f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Now go fuck off.", "intro_s_1_expo_3", seconds: 1.1f),
                DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.BringDetailToTheLiar),
                DialogRepository.ShortSilence
              }),
              "I'm not getting involved into this.".ToPlayerLine("intro_reject_1", () => new DialogLine[]
              {
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Then leave me the fuck alone!", "intro_r_1_answer", seconds: 2.2f),
                DialogRepository.ShortSilence,
                DialogRepository.ForceEnd
              })
            )
          }),
          playerHasPart.Then(() => new DialogLine[]
          {
            "player".SaysOneOf(
              "You have problem with repairs as well?".ToPlayerLine("intro_accept_3", () => new DialogLine[]
              {
                "untransformedLiar".Says("<i>As well</i>?!", "intro_a_3_expo_1", seconds: 1f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Nothing is working, when that damn Raven keeps all the parts!", "intro_a_3_expo_2", seconds: 2.1f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("If you want to get back at that feather bastard...", "intro_a_3_expo_3", seconds: 2.2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("I might know how to get to his golden boy's juicy secret.", "intro_a_3_expo_4", seconds: 2.8f),
                DialogRepository.ShortSilence,
                "player".SaysOneOf(
                  "I'm listening.".ToPlayerLine("intro_accept_4", () => new DialogLine[]
                  {
                    "untransformedLiar".Says("You, buckethead, find me the missing part of this array.", "intro_a_4_expo_1", seconds: 3.2f),
                    DialogRepository.ShortSilence,
                    "untransformedLiar".Says("And I'll tell you what you want to know.", "intro_a_4_expo_2", seconds: 1.8f),
                    DialogRepository.ShortSilence,
                    "imp".Says("Deal. But if you try anything funny, my buddy ain't gonna be happy about it.", "intro_a_4_warning", seconds: 3.3f),
                    DialogRepository.ShortSilence,
                    DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                    DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.BringDetailToTheLiar)
                  }),
                "Nope, not interested. Good luck with whatever it is you do.".ToPlayerLine("intro_reject_4", () => new DialogLine[]
                {
                  DialogRepository.ShortSilence,
                  "untransformedLiar".Says("Then go choke on a bag of feathers!", "intro_r_4_answer", seconds: 2.2f),
                  DialogRepository.ShortSilence,
                  DialogRepository.ForceEnd
                }),
                "I think I might already have what you need".ToPlayerLine("intro_give_1", () => new DialogLine[]
                {
                  DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                  DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarPartGiven = true),
                  DialogRepository.Execute(_ => CreateEntity.AsAchievementUpdate(AchievementTypeId.BringPartToBetrayer, 1)),
                  "player".LosesItem(ItemPrototypeId.StormForest3PuzzlePart),
                  DialogRepository.ShortSilence,
                  "untransformedLiar".Says("What?! <i>You</i> took that?! Give it back!", "intro_g_1_response", seconds: 4f),
                  DialogRepository.ShortSilence,
                  "door".GetsCameraFocus(),
                  "door".Opens(),
                  DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.ExploreSecretRoom),
                  DialogRepository.ShortSilence,
                  DialogRepository.RestoreCamera,
                  DialogRepository.ProgressSaves,
                  DialogRepository.ForceEnd
                })
                )
              }),
              "Spare my time and tell what do you need.".ToPlayerLine("intro_skip_3", () => new DialogLine[]
              {
                DialogRepository.Knowledge(x => x.Dialogs.OldMill.UntransformedLiarQuestAgreed = true),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Sheesh, fine, buckethead!", "intro_s_3_expo_1", seconds: 1.2f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Find the missing part of this array - get reward.", "intro_s_3_expo_2", seconds: 2.6f),
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Now go fuck off.", "intro_s_3_expo_3", seconds: 1.1f),
                DialogRepository.SetQuestStep(QuestId.LiarTask, QuestStepId.BringDetailToTheLiar),
                DialogRepository.ShortSilence
              }),
              "I'm not getting involved into this.".ToPlayerLine("intro_reject_3", () => new DialogLine[]
              {
                DialogRepository.ShortSilence,
                "untransformedLiar".Says("Well, then leave me the fuck alone!", "intro_r_3_answer", seconds: 2.2f),
                DialogRepository.ShortSilence,
                DialogRepository.ForceEnd
              })
            )
          })
        };
      }
    }

    /// <summary>
    /// Holds the option list for interacting with the mirror puzzle device as a single static
    /// factory with no instance state.
    /// </summary>
    public class MirrorPuzzle
    {
      /// <summary>
      /// Returns the player choices offered at the puzzle. The first choice is wrapped by
      /// ScenarioExtensions.Then on playerHasMirror combined with mirrorIsNotFitted through And.
      /// Both conditions feed that one gate, so it is meant to appear only while the mirror is held
      /// and the device still lacks it. The remaining eight choices (open container, six frame
      /// switches and step away) have no condition attached here.
      /// </summary>
      public static PlayerLine[] Examine(Func<bool> playerHasMirror, Func<bool> mirrorIsNotFitted)
      {
        // The fitting sequence removes LibraryPuzzleMirror and calls ImpTakes(true), then focuses
        // the camera on "cameraFocus". Its pauses are all unskippable, so the player cannot cut
        // through the reveal. "deviceMirror" is activated first and then, after a 0.1-second
        // pause, made to appear with a fade. LibraryPuzzlePartFitted is set before ProgressSaves,
        // so the save step comes after the flag is written. This is the only option that finishes
        // with MoveTo(1) instead of ForceEnd. Every other option runs one action and ends the
        // dialog with ForceEnd. The container option opens the ConstrainedInventory on
        // "puzzleContainer". The switch options call Toggle on the ActivityToggle of
        // "puzzleVariants" with indices 1 through 6, in the order listed. For example, "switch_br"
        // passes 1 and "switch_vo" passes 6. Adding a colour pair therefore means adding a new
        // index here and keeping it matched to the toggle's own setup. "puzzle_away" only ends the
        // dialog.
        return new[]
        {
          ScenarioExtensions.Then(
            playerHasMirror.And(mirrorIsNotFitted),
            () => "*fit the mirror part*.".ToPlayerLine(
              "1_mirror",
              () => new DialogLine[]
              {
                "player".LosesItem(ItemPrototypeId.LibraryPuzzleMirror),
                DialogRepository.ImpTakes(true),
                "cameraFocus".GetsCameraFocus(),
                DialogRepository.UnskippableShortSilence,
                "deviceMirror".Activates(),
                DialogRepository.UnskippableSilenceFor(0.1f),
                "deviceMirror".Appears(fades: true),
                DialogRepository.UnskippableSilence,
                DialogRepository.Knowledge(x => x.Dialogs.OldMill.LibraryPuzzlePartFitted = true),
                DialogRepository.ProgressSaves,
                DialogRepository.MoveTo(1)
              })),
          "*open container*".ToPlayerLine(
            "library_open",
            () => new DialogLine[]
            {
              "puzzleContainer".Executes((DialogActorController x) => x.GetComponent<ConstrainedInventory>().Open()),
              DialogRepository.ForceEnd
            }),
          "*switch frames to blue and red*".ToPlayerLine(
            "switch_br",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(1)),
              DialogRepository.ForceEnd
            }),
          "*switch frames to red and yellow*".ToPlayerLine(
            "switch_ry",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(2)),
              DialogRepository.ForceEnd
            }),
          "*switch frames to green and yellow*".ToPlayerLine(
            "switch_gy",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(3)),
              DialogRepository.ForceEnd
            }),
          "*switch frames to orange and green*".ToPlayerLine(
            "switch_og",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(4)),
              DialogRepository.ForceEnd
            }),
          "*switch frames to red and violet*".ToPlayerLine(
            "switch_rv",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(5)),
              DialogRepository.ForceEnd
            }),
          "*switch frames to violet and orange*".ToPlayerLine(
            "switch_vo",
            () => new DialogLine[]
            {
              "puzzleVariants".Executes((DialogActorController x) => x.GetComponent<ActivityToggle>().Toggle(6)),
              DialogRepository.ForceEnd
            }),
          "*step away*".ToPlayerLine("puzzle_away", () => new DialogLine[]
          {
            DialogRepository.ForceEnd
          })
        };
      }
    }
  }
}
