/*
 * Traces a 2D beam from this transform along its right vector through colliders that carry
 * IBeamRefraction, and yields the path as one or more point lists. Each step raycasts from the
 * last point using the remaining distance and picks the nearest refractor other than the one just
 * used. It then asks that refractor how to treat the beam's color. Blocked ends the path,
 * Refraction bends it and continues, and BrokenRefraction yields the current list and starts a new
 * one at the new origin. The same _points list is cleared after each yield. The loop stops after
 * MaxIterations steps.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Sirenix.OdinInspector;
using UnityEngine;

namespace CodeBase.Gameplay.BehaviourModules.Objects.Puzzles.DropletPuzzle.Beam
{
  public class RefractionBeam : MonoBehaviour
  {
    public LayerMask LayerMask;
    public float MaxDistance = 20f;
    private ContactFilter2D _filter;
    /// <summary>
    /// Each cast keeps at most 10 hits, and Physics2D fills no more than the array length.
    /// </summary>
    private readonly RaycastHit2D[] _hits = new RaycastHit2D[10];
    private IBeamRefraction _lastRefraction;
    public PuzzleColor PuzzleColor;
    public const float MaxIterations = 200f;

    [SerializeField, ReadOnly]
    private List<Vector3> _points = new();

    private void Awake() =>
      _filter = new ContactFilter2D
        { useTriggers = true, useLayerMask = true, layerMask = LayerMask };

    public IEnumerable<List<Vector3>> CalculatePoints()
    {
      _points.Clear();
      _points.Add(transform.position);
      Vector2 direction = transform.right;
      float distance = MaxDistance;
      // Reset for each trace, so the first cast may hit any refractor.
      _lastRefraction = null;
      bool wasBlocked = false;
      int i = 0;

      while (i < MaxIterations && !wasBlocked)
      {
        int hitCount = Physics2D.Raycast(LastPoint, direction, _filter, _hits, distance);

        if (hitCount == 0)
        {
          // Nothing was hit, so the beam runs straight for whatever distance remains and the trace
          // ends.
          _points.Add(LastPoint + direction * distance);
          break;
        }

        int closestIndex = FindClosestRefraction(_hits, hitCount, out IBeamRefraction refraction);

        // The hits included no usable refractor, because none had IBeamRefraction or only the one
        // just used did. The beam runs straight to its remaining length.
        if (closestIndex == -1)
        {
          _points.Add(LastPoint + direction * distance);
          break;
        }

        Ray2D ray = new(LastPoint, direction);
        RefractionBeamInteraction interaction = refraction.BeamInteraction(PuzzleColor);
        switch (interaction)
        {
          case RefractionBeamInteraction.Blocked:
            _points.Add(refraction.BlockedPosition(ray, _hits[closestIndex].point));
            wasBlocked = true;
            break;
          case RefractionBeamInteraction.Refraction:
            Ray2D newRay = refraction.NewDirection(ray);
            // The budget shrinks by the distance to the refractor's new origin, not to the hit
            // point. With 20 remaining and a new origin 5 units away, 15 are left.
            distance -= (LastPoint - newRay.origin).magnitude;
            _points.Add(newRay.origin);
            direction = newRay.direction;
            break;
          case RefractionBeamInteraction.BrokenRefraction:
            Vector3 blocked = refraction.BlockedPosition(ray, _hits[closestIndex].point);
            _points.Add(blocked);
            // The budget shrinks up to the stop point. The list is yielded before it is cleared
            // and the new segment starts from the refractor's origin.
            distance -= (LastPoint - blocked.XY()).magnitude;
            yield return _points;
            _points.Clear();
            newRay = refraction.NewDirection(ray);
            _points.Add(newRay.origin);
            direction = newRay.direction;
            break;
        }

        refraction = null;
        i++;
      }
      
      // The final or only list is always yielded, whether the trace ended by block, miss or the
      // iteration cap.
      yield return _points;
    }

    private int FindClosestRefraction(RaycastHit2D[] hits, int count, out IBeamRefraction closest)
    {
      closest = null;
      float minDist = float.MaxValue;
      int closestIndex = -1;

      for (int j = 0; j < count; j++)
      {
        RaycastHit2D hit = hits[j];

        // Excluding the refractor just used stops the beam from hitting the collider it is leaving
        // again.
        if (hit.collider.TryGetComponent(out IBeamRefraction refraction) &&
            hit.distance < minDist &&
            refraction != _lastRefraction)
        {
          minDist = hit.distance;
          closest = refraction;
          closestIndex = j;
        }
      }

      // Set even when nothing is found, so each cast excludes only the refractor from the step
      // before.
      _lastRefraction = closest;
      return closestIndex;
    }

    /// <summary>
    /// Converting to Vector2 drops z, so raycasts and distances stay in the XY plane.
    /// </summary>
    private Vector2 LastPoint => _points[^1];

    private void OnDrawGizmosSelected()
    {
      Gizmos.color = Color.white;
      // Draws the point list from the most recent trace, which after a BrokenRefraction holds only
      // its last segment.
      for (int i = 1; i < _points.Count; i++)
      {
        Gizmos.DrawLine(_points[i], _points[i - 1]);
      }

      Gizmos.color = Color.red;
      Vector3 source = transform.position;
      Vector3 target = source + transform.right * 3;
      Gizmos.DrawLine(source, target);

      // The arrowhead lines run from the tip to points offset perpendicular from the 90% mark,
      // each as long as the last 10% of the arrow.
      Vector3 lerp = Vector3.Lerp(source, target, 0.9f);
      Vector3 dir = target - lerp;
      Gizmos.DrawLine(target, lerp + new Vector3(-dir.y, dir.x));
      Gizmos.DrawLine(target, lerp + new Vector3(dir.y, -dir.x));
    }
  }
}
