/*
 * Triangle-shaped beam element. A beam of its own Color activates it and is stopped, colors listed
 * in BlockingColors are stopped, and every other color passes through. For a stopped beam,
 * BlockedPosition intersects the beam with the triangle's edges, returns a point centred between
 * the crossings, and reports it through OnBeamReached. For a passing beam, NewDirection restarts
 * the ray just past the entry crossing with the same direction. The tracer then skips this
 * triangle on its next cast.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Dice
{
  [RequireComponent(typeof(PolygonCollider2D))]
  public class PuzzleTriangleObstacle : PuzzleBeamActivated, IBeamRefraction
  {
    private readonly List<Vector2> _cross = new(2);
    private PolygonCollider2D _polygon;
    public PuzzleColor Color;
    public PuzzleColor[] BlockingColors = Array.Empty<PuzzleColor>();
    public Action<Vector2, PuzzleColor, bool> OnBeamReached;
    private PuzzleColor _lastBeamColor;

    private void Awake() =>
      _polygon = GetComponent<PolygonCollider2D>();

    public RefractionBeamInteraction BeamInteraction(PuzzleColor beamColor)
    {
      // Stored because BlockedPosition receives no color, yet it has to report the color and
      // whether it matched.
      _lastBeamColor = beamColor;
      
      if (Color == beamColor)
      {
        NotifyActivatedEvent();
        return RefractionBeamInteraction.Blocked;
      }

      return BlockingColors.IndexOf(beamColor) > -1
        ? RefractionBeamInteraction.Blocked
        : RefractionBeamInteraction.Refraction;
    }

    private void AddCrossingPoints(Ray2D oldRay)
    {
      _cross.Clear();
      
      Vector2 ray0 = oldRay.origin;
      // The ray is treated as a segment 20 direction-lengths long, so crossings beyond it are
      // ignored.
      Vector2 ray1 = oldRay.origin + oldRay.direction * 20;
      Matrix4x4 localToWorld = transform.localToWorldMatrix;
      // Only the first three polygon points are read, taken as the triangle's corners and
      // converted to world space.
      Vector2 edge0A = localToWorld.MultiplyPoint(_polygon.points[0]);
      Vector2 edge0B = localToWorld.MultiplyPoint(_polygon.points[1]);
      Vector2 edge1B = localToWorld.MultiplyPoint(_polygon.points[2]);

      if (CrossingOfLines(ray0, ray1, edge0A, edge0B, out Vector2 crossResult))
        _cross.Add(crossResult);
      if (CrossingOfLines(ray0, ray1, edge0B, edge1B, out crossResult))
        _cross.Add(crossResult);
      if (CrossingOfLines(ray0, ray1, edge0A, edge1B, out crossResult))
        _cross.Add(crossResult);
    }

    public Vector3 BlockedPosition(Ray2D oldRay, Vector2 point)
    {
      AddCrossingPoints(oldRay);

      if (_cross.Count == 0)
        return point;
      
      // For two or more crossings, the midpoint of the first two is used, which centres the stop
      // inside the triangle. A single crossing is used as is.
      Vector2 cross = _cross.Count == 1 ? _cross[0] : Vector2.Lerp(_cross[0], _cross[1], 0.5f);

      OnBeamReached?.Invoke(cross, _lastBeamColor, _lastBeamColor == Color);
      return cross;
    }

    /// <summary>
    /// Intersects segment ab with segment cd. t is the position along ab and u the position along
    /// cd, and both must lie in [0, 1]. For a (0,0), b (2,0), c (1,-1), d (1,1): the determinant is
    /// -4, t is -2/-4 = 0.5 and u is 0.5, giving (1,0).
    /// </summary>
    private bool CrossingOfLines(Vector2 a, Vector2 b, Vector2 c, Vector2 d, out Vector2 cross)
    {
      cross = Vector2.zero;
      Vector2 ab = b - a;
      Vector2 cd = c - d;
      Vector2 ca = c - a;

      float determinant = ab.x * cd.y - ab.y * cd.x;
      float t = cd.y * ca.x - cd.x * ca.y;
      float u = ab.x * ca.y - ab.y * ca.x;

      // A zero determinant means the segments are parallel or collinear, and such cases count as
      // no crossing.
      if (determinant == 0f)
        return false;

      t /= determinant;
      u /= determinant;

      if (t > 1 || t < 0 || u > 1 || u < 0)
        return false;

      cross = Vector2.Lerp(a, b, t);
      return true;
    }

    public Ray2D NewDirection(Ray2D oldRay)
    {
      AddCrossingPoints(oldRay);

      if (_cross.Count == 0)
        return oldRay;

      // With two crossings, the one nearer the old origin is used, which is the edge where the
      // beam enters.
      Vector2 cross = _cross.Count == 1 ? _cross[0] :
        (_cross[0] - oldRay.origin).SqrMagnitude() > (_cross[1] - oldRay.origin).SqrMagnitude() ? _cross[1] : _cross[0];
      return new Ray2D
      {
        origin = cross + oldRay.direction * 0.01f,
        direction = oldRay.direction
      };
    }
  }
}
