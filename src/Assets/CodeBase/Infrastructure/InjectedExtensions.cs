/*
 * Every overload hands its arguments unchanged to the Injected.Instantiate overload of the same
 * shape: no placement, a parent, a position and rotation, or all three.
 */
using UnityEngine;
using Object = UnityEngine.Object;

namespace Assets.CodeBase.Infrastructure
{
    /// <summary>
    /// prefab.Instantiate(...) forms of Injected.Instantiate, so the created objects get their
    /// injections.
    /// </summary>
    public static class InjectedExtensions
    {
        /// <summary>
        /// The only form open to any Object; the other generic forms need a Component, so
        /// GameObject gets non-generic twins.
        /// </summary>
        public static T Instantiate<T>(this T prefab) where T : Object =>
            Injected.Instantiate(prefab);

        /// <summary>
        /// A GameObject fits both this and the generic form above; C# prefers the non-generic one
        /// when both match equally.
        /// </summary>
        public static GameObject Instantiate(this GameObject prefab) =>
            Injected.Instantiate(prefab);

        public static T Instantiate<T>(this T prefab, Transform parent) where T : Component =>
            Injected.Instantiate(prefab, parent);

        public static GameObject Instantiate(this GameObject prefab, Transform parent) =>
            Injected.Instantiate(prefab, parent);

        public static T Instantiate<T>(this T prefab, Vector3 position, Quaternion rotation) where T : Component =>
            Injected.Instantiate(prefab, position, rotation);

        public static GameObject Instantiate(this GameObject prefab, Vector3 position, Quaternion rotation) =>
            Injected.Instantiate(prefab, position, rotation);

        public static T Instantiate<T>(this T prefab, Vector3 position, Quaternion rotation, Transform parent) where T : Component =>
            Injected.Instantiate(prefab, position, rotation, parent);

        public static GameObject Instantiate(this GameObject prefab, Vector3 position, Quaternion rotation, Transform parent) =>
            Injected.Instantiate(prefab, position, rotation, parent);
    }
}
