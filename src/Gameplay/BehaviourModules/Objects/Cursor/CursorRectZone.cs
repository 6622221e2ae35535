/*
 * Axis-aligned rectangular cursor area tested by CursorZoneWatcher, with Position as the
 * rectangle's minimum corner.
 */
using System;
using UnityEngine;

namespace Gameplay.BehaviourModules.Objects.Cursor
{
  [Serializable]
  public class CursorRectZone : ICursorZone
  {
    public Vector2 Position;
    public Vector2 Size;

    public CursorRectZone()
    {
    }
    
    public CursorRectZone(Vector2 position, Vector2 size)
    {
      Position = position;
      Size = size;
    }

    /// <summary>
    /// Rect.Contains includes the minimum edges and excludes the maximum ones: Position (0,0) with
    /// Size (2,1) contains (0,0) but not (2,0.5).
    /// </summary>
    public bool Inside(Vector2 position) => 
      new Rect(Position, Size).Contains(position);
  }
}
