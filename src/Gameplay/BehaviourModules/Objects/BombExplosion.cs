/*
 * Grows a ring-shaped shockwave from a small scale to a large one and damages the player once when
 * the ring's band touches the hero's head collider. Booom starts the scale tween. Each frame,
 * Update derives the ring radius from the current world scale and casts a circle on the hero head
 * layer. After the first hit, _damageDone ends all further checks, and nothing here resets it.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.StaticData;
using EntityIds = Assets.CodeBase.StaticData.EntityIds;
using Assets.CodeBase.StaticData.Repositories;
using Assets.CodeBase.View.Controllers;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects
{
  public class BombExplosion : ControllerBase
  {
    public float Damage;
    public float Speed = 5f;
    public float MinRadius = 0.2f;
    public float MaxRadius = 10f;
    public float WaveThickness = 0.2f;

    private int _heroLayerMask;
    /// <summary>
    /// This is a single-slot buffer, so only the first hero hit of a cast is kept, and Update reads
    /// its collider to get the damage position.
    /// </summary>
    private readonly RaycastHit2D[] _hits = new RaycastHit2D[1];
    private readonly Collider2D[] _overlappedColliders = new Collider2D[1];
    private bool _damageDone;

    protected override void OnAwake()
    {
      base.OnAwake();
      _heroLayerMask = 1 << LayerMask.NameToLayer("PlayerHead");
    }

    public void Booom(Action onComplete)
    {
      gameObject.SetActive(true);
      transform.localScale = new Vector3(MinRadius / 2, MinRadius / 2, 1f);
      // The duration treats Speed as radius units per second over the span from MinRadius to
      // MaxRadius. With the defaults, (10 - 0.2) / 5 = 1.96 seconds. The quartic ease-in puts most
      // of the growth near the end.
      var time = (MaxRadius - MinRadius) / Speed;
      LeanTween.scale(gameObject, new Vector3(MaxRadius * 2, MaxRadius * 2, 1f), time)
        .setEaseInQuart()
        .setOnComplete(onComplete);
    }

    public override void Update()
    {
      base.Update();
      
      if (_damageDone)
        return;

      var range = RangeOfRing();

      if (HeroInRange(range))
      {
        DealDamage(_hits[0].collider.bounds.center);
        _damageDone = true;
      }
    }
    
    /// <summary>
    /// All four corners of the bounds are tested, so the box counts as inside only when every
    /// corner lies strictly inside the circle.
    /// </summary>
    private bool IsBoundsInsideCircle(Bounds bounds, Vector2 center, float radius) =>
      PointInsideCircle(bounds.max, center, radius) &&
      PointInsideCircle(bounds.min, center, radius) &&
      PointInsideCircle(bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y), center, radius) &&
      PointInsideCircle(bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y), center, radius);

    private static bool PointInsideCircle(Vector2 point, Vector2 center, float radius) =>
      (point - center).sqrMagnitude < radius * radius;

    /// <summary>
    /// The scale is read as a diameter, so half the world x scale is the ring's outer radius.
    /// </summary>
    private float RangeOfRing() =>
      (transform.lossyScale.x / 2f);

    /// <summary>
    /// The hero is in range when the cast circle touches it but its bounds are not entirely inside
    /// the inner circle of radius range - WaveThickness. It must overlap the band itself. A hero
    /// fully inside the inner circle is skipped.
    /// </summary>
    private bool HeroInRange(float range)
    {
      if (Physics2D.CircleCastNonAlloc(transform.position.XY(), range, Vector2.up, _hits, 0f, _heroLayerMask) > 0)
      {
        return !IsBoundsInsideCircle(_hits[0].collider.bounds, transform.position, range - WaveThickness);
      }

      return false;
    }

    private void DealDamage(Vector3 position)
    {
      var effect = CreateEffectEntity.AsEffect(Repo.Effects.ImprintFor(EntityIds.EffectTypeId.Damage),
        EnvironmentProducer.Instance,
        true,
        position,
        Damage);

      effect.ReplaceTarget(Player);
    }
  }
}
