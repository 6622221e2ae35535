/*
 * Checks horizontal distance between two affectables along the x axis. If either one lacks a
 * usable appearance (null, an EmptyAppearance, or a destroyed Unity object), it counts as in
 * range, so a missing view never makes the check fail.
 */
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Abstract;
using Gameplay.EffectProcessing;
using UnityEngine;

namespace Assets.CodeBase.StaticData.Repositories.Effects
{
  public static class CleanCodeExtensions
  {
    public static bool InRange(this IAffectable self, IAffectable to, float range) =>
      !self.HasTargetPosition() || !to.HasTargetPosition()
      || Mathf.Abs(self.TargetPositionX() - to.TargetPositionX()) < range;

    private static float TargetPositionX(this IAffectable affectable) => affectable.Appearance.transform.position.x;
    private static bool HasTargetPosition(this IAffectable affectable) => affectable?.SafeIAppearance() != null;

    private static IAppearance SafeIAppearance(this IAffectable affectable)
    {
      IAppearance result = affectable.Appearance;
      if (result is EmptyAppearance)
        return null;
      // Unity overloads == so that a destroyed MonoBehaviour compares equal to null even though
      // the reference itself is still set.
      if (result is MonoBehaviour monoBehaviour && monoBehaviour == null)
        return null;

      return affectable.Appearance;
    }
  }
}
