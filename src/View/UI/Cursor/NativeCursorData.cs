/*
 * Mutable state for the system cursor: visibility, texture and hotspot.
 */
using UnityEngine;

namespace View.UI.Cursor
{
    public class NativeCursorData
    {
        public bool Visibility;
        public Texture2D Texture;
        public Vector2 Hotspot;
    }
}
