using UnityEngine;

namespace Common.Physics
{
  /// <summary>
  /// Physics2D casts that also draw the cast in the scene view (Debug.DrawLine), so a cast can be
  /// seen while playing.
  /// </summary>
  public static class Physics2dVisualized
  {
    private static readonly Color MissColor = Color.green;
    private static readonly Color HitColor = Color.red;

    /// <summary>
    /// Physics2D.BoxCastNonAlloc with the cast drawn up to the nearest hit. The depth range is not applied: the
    /// contact filter of this build holds no depth.
    /// </summary>
    public static int BoxCastNonAllocAndDraw(Vector2 origin, Vector2 size, float angle, Vector2 direction,
      RaycastHit2D[] results, float distance, int layerMask, float minDepth, float maxDepth, float duration = 0f)
    {
      var filter = new ContactFilter2D
      {
        useTriggers = Physics2D.queriesHitTriggers,
        useLayerMask = true,
        layerMask = layerMask
      };

      int hitCount = Physics2D.BoxCast(origin, size, angle, direction, filter, results, distance);
      Draw(origin, direction, distance, results, hitCount, duration);
      return hitCount;
    }

    /// <summary>
    /// Casts a square of side width along the line from start to end and draws it; returns the
    /// number of hits written to results, nearest first.
    /// </summary>
    public static int HorizontalScanLineCast(Vector2 start, Vector2 end, float width, RaycastHit2D[] results,
      int layerMask, float duration)
    {
      Vector2 line = end - start;
      return BoxCastNonAllocAndDraw(start, new Vector2(width, width), 0f, line.normalized, results,
        line.magnitude, layerMask, float.NegativeInfinity, float.PositiveInfinity, duration);
    }

    private static void Draw(Vector2 origin, Vector2 direction, float distance, RaycastHit2D[] results,
      int hitCount, float duration)
    {
      float length = hitCount > 0 ? results[0].distance : float.IsInfinity(distance) ? 100f : distance;
      Debug.DrawLine(origin, origin + direction.normalized * length, hitCount > 0 ? HitColor : MissColor, duration);
    }
  }
}
