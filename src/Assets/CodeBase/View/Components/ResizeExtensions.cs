/*
 * Tells whether a Transform's GameObject carries no component besides the Transform itself, which
 * every GameObject has.
 */
using UnityEngine;
using View.Core.Parallax;

namespace Assets.CodeBase.View.Components
{
    public static class ResizeExtensions
    {
        public static bool HasOnlyTransform(this Transform transform)
        {
            return transform.GetComponents<Component>().Length == 1;
        }
    }
}
