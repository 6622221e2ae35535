/*
 * Adds a shorthand test for whether an effect target is EffectTarget.Target.
 */
using Mechanics;

namespace CodeBase.Gameplay.Mechanics
{
  public static class EffectTargetExtensions
  {
    public static bool IsTarget(this EffectTarget effectTarget) => 
      effectTarget == EffectTarget.Target;
  }
}
