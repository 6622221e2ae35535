/*
 * Applies an effect to colliders on the affected layers as a wave of radius Radius passes over
 * them, at most once per collider per enable. Each Update casts a circle of that radius. If any
 * hit lies in the ring band with clear lines past obstacles and camera boundaries, every
 * unshielded hit not yet recorded gets the effect at its bounds center. OnEnabled clears the
 * record, so re-enabling the object lets the wave hit again. The producer is the environment
 * unless SetProducer supplies one.
 */
using System.Collections.Generic;
using CodeBase.Gameplay.Common.Behaviours;
using Assets.CodeBase.Common.Extensions;
using Gameplay.EffectProcessing;
using Gameplay.EffectProcessing.Common;
using UnityEngine;
using Assets.CodeBase.Gameplay.Mechanics;
using Assets.CodeBase.View.Controllers;

namespace Gameplay.BehaviourModules.Objects
{
  public class ExplosionDamagingWave : ControllerBase, ISetProducer
  {
    public float Radius;
    public float WaveThickness = 0.3f;
    public EffectDescription Effect;
    public LayerMask AffectedLayers;
    public LayerMask ObstaclesLayers;
    
    private float _lastFrameRadius;
    /// <summary>
    /// At most 32 hits are read per frame, and any further colliders in range that frame are not
    /// returned by the cast.
    /// </summary>
    private readonly RaycastHit2D[] _hits = new RaycastHit2D[32];
    private readonly List<Collider2D> _affectedColliders = new List<Collider2D>(32);
    private IAffectable _producer;
    private int _cameraBoundariesLayer;
    private IAffectable Producer => _producer ?? EnvironmentProducer.Instance;

    protected override void OnEnabled()
    {
      base.OnEnabled();
      _affectedColliders.Clear();
      _cameraBoundariesLayer = 1 << LayerMask.NameToLayer("CameraBoundaries");
    }

    public override void Update()
    {
      base.Update();
      var range = RangeOfRing();

      // Once one hit passes the checks, every hit in the frame is affected that no obstacle or
      // camera boundary shields.
      if (TargetInRange(range, out var hitCount))
      {
        for (var i = 0; i < hitCount; i++)
        {
          var bounds = _hits[i].collider.bounds;
          if (!_affectedColliders.Contains(_hits[i].collider) &&
              NoObstaclesBetween(bounds.center) &&
              NoCameraBoundariesBetween(bounds.center))
          {
            Affect(_hits[i].collider.bounds.center);
            _affectedColliders.Add(_hits[i].collider);
          }
        }
      }

      _lastFrameRadius = range;
    }

    public void SetProducer(IAffectable producer) => _producer = producer;

    private bool IsBoundsInsideCircle(Bounds bounds, Vector2 center, float radius) =>
      PointInsideCircle(bounds.max, center, radius) &&
      PointInsideCircle(bounds.min, center, radius) &&
      PointInsideCircle(bounds.center + new Vector3(bounds.extents.x, -bounds.extents.y), center, radius) &&
      PointInsideCircle(bounds.center + new Vector3(-bounds.extents.x, bounds.extents.y), center, radius);

    private static bool PointInsideCircle(Vector2 point, Vector2 center, float radius) =>
      (point - center).sqrMagnitude < radius * radius;

    private float RangeOfRing() =>
      Radius;

    private bool TargetInRange(float range, out int hitCount)
    {
      hitCount = Physics2D.CircleCastNonAlloc(transform.position.XY(), range, Vector2.up, _hits, 0f,
        AffectedLayers);

      if (hitCount > 0)
      {
        // The band is at least WaveThickness wide. When the radius grew by more than that since
        // the last frame, the band reaches back to the last frame's radius, so colliders passed
        // between frames still count. For example, a range of 2.0 after 1.5 gives a band of 0.5
        // and an inner radius of 1.5.
        var safeDistance = Mathf.Max(WaveThickness, range - _lastFrameRadius);

        for (var i = 0; i < hitCount; i++)
        {
          var bounds = _hits[i].collider.bounds;

          if (IsBoundsInsideCircle(bounds, transform.position, range - safeDistance) == false &&
              NoObstaclesBetween(bounds.center) == true &&
              NoCameraBoundariesBetween(bounds.center) == true)
            return true;
        }
      }

      return false;
    }

    private bool NoObstaclesBetween(Vector3 target)
    {
      var hit = Physics2D.Linecast(transform.position, target, ObstaclesLayers);
      return hit.collider == null;
    }

    private bool NoCameraBoundariesBetween(Vector3 target)
    {
      // This uses the 3D physics linecast, so only 3D colliders on the CameraBoundaries layer
      // shield a target.
      return !Physics.Linecast(transform.position, target, _cameraBoundariesLayer);
    }

    private void Affect(Vector3 position)
    {
      // Without an effect description nothing is created, yet Update still records the collider as
      // affected.
      if (Effect == null)
        return;
      
      var effect = CreateEffectEntity
        .AsEffect(Effect, Producer, position, true);

      effect.ReplaceAoe(10f);
    }
  }
}
