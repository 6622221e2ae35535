/*
 * Carries out each kind of dialog instruction on a single actor by passing the matching DialogLine
 * field to a DialogActorController method. Every handler takes the same three parameters: actor,
 * line and dialog. Only the speech, hostility and turn-to handlers actually use the dialog.
 * Handlers read their field without checking it for null, so a handler should only run for a line
 * that passes the matching predicate in AppliesTo. Completion is left to the actor. The one
 * exception is ExecuteOnActor, which reports completion itself.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.Dialogs.StageDialogs;
using Assets.CodeBase.View.Controllers.StageDialogs;

namespace View.Controllers.StageDialogs
{
  public static class FulfillWith
  {
    public static void Speech(DialogActorController actorController,
      DialogLine line, StageDialogController dialog)
    {
      // The actor resolves the text itself, using the dialog's current ScenarioId and the line's
      // actor name.
      actorController.ShowSpeech(line.Speech, dialog.ScenarioId, line.ActorName);
    }

    public static void Animation(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // WaitToEnd is passed through, so whether the dialog waits for the animation is decided by
      // the line data.
      actorController.PlayAnimation(line.Animation.Index, line.Animation.WaitToEnd);
    }

    public static void EnterDialogAnimationState(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // Entering and exiting a dialog state both pass the same state Index; only the actor method
      // called differs.
      actorController.EnterDialogState(line.DialogAnimationState.Index);
    }

    public static void ExitDialogAnimationState(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.ExitDialogState(line.DialogAnimationState.Index);
    }

    public static void AnimatesSprites(DialogActorController actorController,
      DialogLine line, StageDialogController dialog)
    {
      // Sprite animations go to the actor's FX animation methods, not to PlayAnimation.
      actorController.PlayFxAnimation(
        line.SpriteAnimation.Index,
        line.SpriteAnimation.WaitToEnd
      );
    }

    public static void StopSpriteAnimation(DialogActorController actorController,
      DialogLine line, StageDialogController dialog)
    {
      actorController.StopFxAnimation(
        line.StopAnimation.Index,
        line.StopAnimation.WaitToEnd
      );
    }

    public static void Move(DialogActorController actorController,
      DialogLine line, StageDialogController dialog)
    {
      // All five movement settings are passed unchanged, including a pause before moving and the
      // easing curve.
      actorController.Move(
        line.Movement.To,
        line.Movement.Time,
        line.Movement.PauseBefore,
        line.Movement.Ease,
        line.Movement.WaitToEnd
      );
    }

    public static void Turn(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // Reads the value from TurnToPlayer, which AppliesTo.Turn has already checked is present.
      actorController.Turn(line.TurnToPlayer.Value);
    }

    public static void Die(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.Die(line.Die.BlowsUp);
    }

    public static void BecomeHostile(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // Passes the dialog controller itself along with the ActivateAfterDefeated flag.
      actorController.BecomeHostile(dialog, line.BecomeHostile.ActivateAfterDefeated);
    }

    public static void DropItems(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.Drop(line.Drop);
    }

    public static void DropGold(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.DropGold(line.DropGold.Value);
    }

    public static void MorphIn(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.MorphActor(line.MorphInMonsterTypeId.Value);
    }

    public static void SetVisibilityOnStage(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.SetVisibilityOnStage(
        line.VisibleOnStage.Visible,
        line.VisibleOnStage.LerpOpacity
      );
    }

    public static void ThrowProjectile(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // The whole line is passed, and the actor reads the projectile data from it.
      actorController.ThrowProjectile(line);
    }

    public static void TurnTo(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // TurnTo holds an actor name, which is resolved to a controller through the dialog.
      actorController.TurnTo(dialog.GetActorByName(line.TurnTo));
    }

    public static void SetDoorOpen(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // The SetDoorOpen value goes to the actor's SetUnlocked method.
      actorController.SetUnlocked(line.SetDoorOpen.Value);
    }

    public static void SetDoorLocked(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.SetDoorLocked(line.SetDoorLocked.Value);
    }

    public static void TraverseHero(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // Uses no data from the line; the instruction being present is enough.
      actorController.DoorTraverseHero();
    }

    public static void EffectApplication(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.AffectedBy(line.Effect);
    }

    public static void SetActive(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.SetActive(line.SetActive.Value);
    }

    public static void ExecuteOnActor(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // ExecuteOnActor is a callback invoked with the actor. Completion is then reported on the
      // next frame, because the callback reports nothing itself.
      line.ExecuteOnActor.Invoke(actorController);
      actorController.ReportFinishedOnNextFrame();
    }

    public static void ChangeOpacity(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // The target opacity, duration and wait flag all come from OpacityChange.
      actorController.ChangeOpacity(
        line.OpacityChange.To,
        line.OpacityChange.Duration,
        line.OpacityChange.WaitToEnd
      );
    }

    public static void SetBehaviourActive(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      // Type selects which behaviour is switched, and Active gives its new state.
      // SetComponentActive works the same way for components.
      actorController.SetBehaviourActive(
        line.SetBehaviourActive.Type,
        line.SetBehaviourActive.Active
      );
    }

    public static void SetComponentActive(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.SetComponentActive(
        line.SetComponentActive.Type,
        line.SetComponentActive.Active
      );
    }

    public static void MonsterStatChange(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.MonsterStatChange(line.MonsterStatChange);
    }

    public static void ControlAudio(DialogActorController actorController, DialogLine line,
      StageDialogController dialog)
    {
      actorController.ControlAudio(line.ControlAudioArgs);
    }
  }
}
