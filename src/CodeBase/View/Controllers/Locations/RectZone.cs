/*
 * A serializable axis-aligned rectangle given by its lower-left Position and its Size, with the
 * point test delegated to Unity's Rect.Contains.
 */
using System;
using UnityEngine;

namespace CodeBase.View.Controllers.Locations
{
    [Serializable]
    public class RectZone
    {
        public RectZone() { }

        public RectZone(Vector2 position, Vector2 size)
        {
            Position = position;
            Size = size;
        }

        public Vector2 Position;
        public Vector2 Size;

        public bool Inside(Vector2 position) =>
            new Rect(Position, Size).Contains(position);
    }
}
