/*
 * Handles null checks that account for destroyed Unity objects, prefab detection, and component
 * lookups limited to direct children. The ChildrenOnly methods scan only immediate children of the
 * transform, skipping the object itself and deeper descendants. They either return the first match
 * or lazily yield every match in child order.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Common.Extensions
{
    public static partial class ObjectExtensions
    {
        /// <summary>
        /// Unity objects report Equals(null) as true once destroyed, so this catches both a real
        /// null and a destroyed object.
        /// </summary>
        public static bool IsDestroyedOrNull(this object o) => o == null || o.Equals(null);

        /// <summary>
        /// An object whose scene holds no root objects is treated as a prefab asset rather than a
        /// scene instance.
        /// </summary>
        public static bool IsPrefab(this GameObject gameObject) => gameObject.scene.rootCount == 0;
        public static bool IsPrefab(this Component component) => component.gameObject.scene.rootCount == 0;
        
        
        public static T GetComponentInChildrenOnly<T>(this GameObject go) where T : Component
        {
            // The object's own components are never checked, only each child's.
            foreach (Transform transform in go.transform)
            {
                T target = transform.GetComponent<T>();

                if (target != null)
                {
                    return target;
                }
            }

            return null;
        }

        public static T GetComponentInChildrenOnly<T>(this Component parent) where T : Component
        {
            foreach (Transform transform in parent.transform)
            {
                T target = transform.GetComponent<T>();

                if (target != null)
                {
                    return target;
                }
            }

            return null;
        }

        /// <summary>
        /// Enumeration is lazy, so children are read when iterated rather than when called.
        /// </summary>
        public static IEnumerable<T> GetComponentsInChildrenOnly<T>(this GameObject go) where T : Component
        {
            foreach (Transform transform in go.transform)
            {
                T target = transform.GetComponent<T>();

                if (target != null)
                {
                    yield return target;
                }
            }
        }

        public static IEnumerable<T> GetComponentsInChildrenOnly<T>(this Component parent) where T : Component
        {
            foreach (Transform transform in parent.transform)
            {
                T target = transform.GetComponent<T>();

                if (target != null)
                {
                    yield return target;
                }
            }
        }

        /// <summary>
        /// Unity's overloaded == treats a destroyed object as null, so this returns a true null for
        /// it, letting ?. and ?? behave as expected.
        /// </summary>
        public static T AsUnityNull<T>(this T obj) where T : Object
        {
            if (obj == null)
            {
                return null;
            }

            return obj;
        }
    }
}
