/*
 * Uses Unity's overloaded equality, so destroyed objects also compare equal to null.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Common.Extensions
{
    public static partial class ObjectExtensions
    {
        public static bool IsDestroyedOrNull(this Object obj)
        {
            return obj == null;
        }
    }
}
