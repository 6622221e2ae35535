/*
 * A variant that binds launching to cast point 1 and skips the base Act and its animation.
 */
using UnityEngine;

namespace Assets.CodeBase.Gameplay.BehaviourModules
{
  public class ThrowProjectilesOnCast : ThrowProjectiles
  {
    public override void Act()
    {
      Parent.Conductor.Cast1PointCallback = LaunchProjectile;
      DecreasePriority();
      RewindupCooldown();
    }
  }
}
