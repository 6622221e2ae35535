/*
 * Answers yes-or-no questions about a DialogLine, one kind of instruction per predicate. Each
 * predicate tests one optional field of the line, so a single line can match several predicates at
 * once and trigger several actions. Most predicates are plain null checks on their field.
 */
using Assets.CodeBase.Common.Extensions;
using Gameplay.Dialogs.StageDialogs;

namespace View.Controllers.StageDialogs
{
  public static class AppliesTo
  {
    public static bool Speech(DialogLine line)
    {
      return line.Speech != null;
    }

    public static bool PlayAnimation(DialogLine line)
    {
      return line.Animation != null;
    }

    public static bool EnterDialogAnimationState(DialogLine line)
    {
      // The property pattern is false when DialogAnimationState is null, so it matches only a
      // present state whose IsEnter is true.
      return line.DialogAnimationState is {IsEnter: true};
    }

    public static bool ExitDialogAnimationState(DialogLine line)
    {
      // Needs a present state with IsEnter false, so a line with no DialogAnimationState matches
      // neither this predicate nor EnterDialogAnimationState.
      return line.DialogAnimationState is {IsEnter: false};
    }

    public static bool Turn(DialogLine line)
    {
      return line.TurnToPlayer != null;
    }

    public static bool Die(DialogLine line)
    {
      return line.Die != null;
    }

    public static bool BecomeHostile(DialogLine line)
    {
      return line.BecomeHostile != null;
    }

    public static bool DropItems(DialogLine line)
    {
      // Unlike the other predicates, this one uses IsNullOrEmpty. A missing Drop and an empty Drop
      // both count as nothing to drop.
      return !line.Drop.IsNullOrEmpty();
    }

    public static bool DropGold(DialogLine line)
    {
      return line.DropGold != null;
    }

    public static bool MorphIn(DialogLine line)
    {
      return line.MorphInMonsterTypeId != null;
    }

    public static bool SetVisibilityOnStage(DialogLine line)
    {
      return line.VisibleOnStage != null;
    }

    public static bool ThrowProjectile(DialogLine line)
    {
      return line.ThrowsProjectile != null;
    }

    public static bool TurnTo(DialogLine line)
    {
      return line.TurnTo != null;
    }

    public static bool AnimatesSprites(DialogLine line)
    {
      return line.SpriteAnimation != null;
    }

    public static bool StopSpriteAnimation(DialogLine line)
    {
      return line.StopAnimation != null;
    }

    public static bool SetOpen(DialogLine line)
    {
      return line.SetDoorOpen != null;
    }

    public static bool SetLocked(DialogLine line)
    {
      return line.SetDoorLocked != null;
    }

    public static bool TraverseHero(DialogLine line)
    {
      return line.TraversesHero != null;
    }

    public static bool EffectApplication(DialogLine line)
    {
      return line.Effect != null;
    }

    public static bool SetActive(DialogLine line)
    {
      return line.SetActive != null;
    }

    public static bool ExecuteOnActor(DialogLine line)
    {
      return line.ExecuteOnActor != null;
    }

    public static bool SetBehaviourActive(DialogLine line)
    {
      return line.SetBehaviourActive != null;
    }

    public static bool SetComponentActive(DialogLine line)
    {
      return line.SetComponentActive != null;
    }

    public static bool Move(DialogLine line)
    {
      return line.Movement != null;
    }

    public static bool ChangeOpacity(DialogLine line)
    {
      return line.OpacityChange != null;
    }

    public static bool MonsterStatChange(DialogLine line)
    {
      return line.MonsterStatChange != null;
    }

    public static bool ControlAudio(DialogLine line)
    {
      return line.ControlAudioArgs != null;
    }
  }
}
