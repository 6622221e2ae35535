/*
 * Moves a projectile each physics step toward its attack's hurtbox and drives that attack's
 * timing. Within 1 unit it triggers the parry check frame, and within 0.1 it plays a reach effect
 * and stops moving. The attack finishes, destroying its object, when the reach effect completes,
 * or at once when there is none.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure.TimeService;
using Assets.CodeBase.View.Components;
using Assets.CodeBase.View.Controllers;
using UnityEngine;
using Zenject;

namespace Gameplay.DirectedAttacks.Behaviors
{
  public class DirectedAttackProjectile : ControllerBase
  {
    public DirectedAttack Attack;

    private ITime _time;
    [Range(0f, 100f)] public float Speed;
    public SpriteFX ActiveFx;
    public SpriteFX ReachFx;
    private bool _reached;
    private Vector3 Target => Attack.Hurtbox.transform.position;

    [Inject]
    private void Construct(ITime time)
    {
      _time = time;
    }

    private void FixedUpdate()
    {
      if (_reached)
        return;
      // Speed is scaled by the injected time service's DeltaTime, so the step per tick follows
      // that service's timing.
      transform.position = Vector2.MoveTowards(
        transform.position, Target,
        Speed * _time.DeltaTime);
      var distance = Vector2.Distance(transform.position, Target);
      // This runs on every step while within 1 unit and not yet reached, not just once.
      if (distance <= 1f)
        Attack.OnParryCheckFrame();
      if (distance <= .1)
      {
        PlayReachFx();
        _reached = true;
      }
    }

    private void PlayReachFx()
    {
      if (ReachFx == null)
      {
        Attack.OnFinished();
        return;
      }
      // The looping active effect is stopped and its sprite cleared so only the reach effect
      // remains visible.
      ActiveFx.StopLoopingWithChildren(null);
      ActiveFx.SpriteRenderer.sprite = null;
      ReachFx.Play(Attack.OnFinished);
    }
  }
}
