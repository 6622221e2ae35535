/*
 * Circular cursor area tested by CursorZoneWatcher; the parameterless constructor lets the
 * serializer create it.
 */
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Cursor
{
  [Serializable]
  public class CursorCircleZone : ICursorZone
  {
    public Vector2 Center;
    public float Radius;

    public CursorCircleZone()
    {
    }
    
    public CursorCircleZone(Vector2 center, float radius)
    {
      Center = center;
      Radius = radius;
    }

    /// <summary>
    /// The comparison is strict: with centre (0,0) and radius 1, the point (1,0) counts as outside.
    /// </summary>
    public bool Inside(Vector2 position) => 
      (Center - position).magnitude < Radius;
  }
}
