/*
 * Mutable sprite-cursor state that processors fill in: visibility, sprite, scale, screen position
 * and enchant effect visibility.
 */
using UnityEngine;
using UnityEngine.UI;

namespace View.UI.Cursor
{
    public class CustomCursorData
    {
        public bool Visibility;
        public Sprite Sprite;
        public Vector3 Scale;
        public Vector3 ScreenPosition;
        public bool EnchantVisibility;
    }
}
