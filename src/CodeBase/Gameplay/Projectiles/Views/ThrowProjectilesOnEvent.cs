using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using Assets.CodeBase.View.Controllers;
using CodeBase.View.Controllers.Hero;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using Gameplay.Projectiles;
using Gameplay.Projectiles.Views;
using JetBrains.Annotations;
using UnityEngine;
using Zenject;

namespace CodeBase.Gameplay.Projectiles.Views
{
  public class ThrowProjectilesOnEvent : ControllerBase
  {
    public LaunchType LaunchType;
    public float HorizontalSpeed;
    public float Torque = 0.2f;
    public bool RandomizeForce;
    public float XRange;
    public float YRange;
    [Range(0, 100)] public float LinearSpeed;
    [Range(0, 200)] public float LinearAngularVelocity;
    public Transform Origin;
    public Projectile ProjectilePrefab;
    public List<EffectDescription> OnReachEffects;
    public float StaminaDamageOnBlock;
    private HeroController _hero;

    [Inject]
    private void Inject(HeroController hero) => 
      _hero = hero;

    [UsedImplicitly]
    public void Throw()
    {
      // The turn and the stamina damage are set on the new instance before it is launched.
      Projectile projectile = Injected
        .Instantiate(ProjectilePrefab, Origin.position.XY(), Quaternion.identity)
        .With(x => x.transform.Turn((int) DirectionByHeroPos()))
        .With(x => x.StaminaDamageOnBlock = StaminaDamageOnBlock);
     
      switch (LaunchType)
      {
        case LaunchType.Linear:
          LaunchLinearly(projectile);
          break;
        case LaunchType.Toss:
          Toss(projectile);
          break;
      }
    }

    private void LaunchLinearly(Projectile projectile)
    {
      Vector2 from = Origin.position.XY();
      // The linear target is 1000 units toward the hero's side horizontally, with the same height
      // as Origin.
      Vector2 to = from.AddX(DirectionByHeroPos() * 1000);
      projectile.LaunchLinearly(from, to, LinearSpeed, LinearAngularVelocity, AffectOnReach);
    }

    private void Toss(Projectile projectile)
    {
      Vector2 target = _hero.WorldPositionXY;
      Vector2 from = Origin.position.XY();

      // The hero's position is read at throw time. Both the X and Y randomization steps receive
      // RandomizeForce, using XRange and YRange.
      Vector2 force = ProjectileCalculation.TossForce(target, from, HorizontalSpeed).Do(
        v => v.RandomizeX(XRange), RandomizeForce).Do(v => v.RandomizeY(YRange), RandomizeForce);
      
      projectile.ArcThrow(force, AffectOnReach, Torque);
    }

    private void AffectOnReach(Vector3 reachedWorldPos, Collider2D col)
    {
      // The collider argument is not used, and the effects are placed only at the reached
      // position.
      if (OnReachEffects.IsNullOrEmpty())
        return;

      foreach (EffectDescription description in OnReachEffects) 
        CreateEffectEntity.AsEffect(description, EnvironmentProducer.Instance, (Vector2) reachedWorldPos);
    }

    private float DirectionByHeroPos() => 
      Mathf.Sign(_hero.WorldPosition.x - Origin.position.x);
  }
}
