/*
 * Forces the enemy to its next route point when it takes damage. It moves at OnHitSpeed for that
 * leg and restores the original speed when the leg ends.
 */
using Gameplay.Combat.Attacks;
using Assets.CodeBase.Gameplay.Mechanics;
using CodeBase.Gameplay.BehaviourModules;
using Common;
using Mechanics;
using UnityEngine;

namespace CodeBase.Gameplay.Common.Behaviours
{
  public class MoveToNextRoutePointOnHit : EnemyDependant
  {
    public float EffectDamageThresholdToMove = 10;

    public MovingOnRoute MovingOnRoute;
    public FloatValue OnHitSpeed;
    
    private FloatValue _defaultSpeed;

    protected override void OnStart()
    {
      base.OnStart();
      // Saved once at start so RestoreSpeed can put the original speed back after any hit.
      _defaultSpeed = MovingOnRoute.Speed;
      Monster.DamageTaken += OnHit;
    }

    private void OnHit(TakenDamage takenDamage)
    {
      // Effect damage triggers a move only above the threshold; all other damage always does. For
      // example, with a threshold of 10, a 10-point effect hit is ignored and an 11-point hit
      // moves the enemy.
      if (takenDamage.Origin == DamageOrigin.Effect
        && takenDamage.ActualDamage <= EffectDamageThresholdToMove)
        return;

      // Listeners are added before the forced move, because ForceMoveToNextPoint raises
      // OnMovingStart synchronously and ChangeSpeed must catch it.
      MovingOnRoute.OnMovingStart.AddListener(ChangeSpeed);
      MovingOnRoute.OnMovingEnd.AddListener(RestoreSpeed);
      MovingOnRoute.ForceMoveToNextPoint();
    }

    private void ChangeSpeed()
    {
      MovingOnRoute.OnMovingStart.RemoveListener(ChangeSpeed);
      MovingOnRoute.Speed = OnHitSpeed;
    }

    private void RestoreSpeed()
    {
      // ChangeSpeed is removed here as well, in case the leg ended without its start event
      // reaching it.
      MovingOnRoute.OnMovingStart.RemoveListener(ChangeSpeed);
      MovingOnRoute.OnMovingEnd.RemoveListener(RestoreSpeed);
      MovingOnRoute.Speed = _defaultSpeed;
    }

    public override void CleanUp()
    {
      base.CleanUp();

      // Uses Unity's null check, because the route component may already be destroyed during
      // cleanup.
      if (MovingOnRoute)
      {
        MovingOnRoute.OnMovingStart.RemoveListener(ChangeSpeed);
        MovingOnRoute.OnMovingEnd.RemoveListener(RestoreSpeed);
      }
      
      Monster.DamageTaken -= OnHit;
    }
  }
}
