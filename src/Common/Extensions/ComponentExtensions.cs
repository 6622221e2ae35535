/*
 * Provides UI visibility and reflective component copying. SetVisibleAndInteractable moves alpha,
 * raycast blocking and interactability together. ReflectionCopyTo copies public instance fields
 * and writable properties from a component onto a component of the same runtime type on the
 * destination, adding one if none exists.
 */
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Common.Extensions
{
    public static class ComponentExtensions
    {
        public static void SetVisibleAndInteractable(this CanvasGroup canvasGroup, bool value)
        {
            canvasGroup.alpha = value ? 1 : 0;
            canvasGroup.blocksRaycasts = value;
            canvasGroup.interactable = value;
        }

        public static T ReflectionCopyTo<T>(this T original, GameObject destination)
            where T : Component
        {
            var type = original.GetType();
            // The lookup uses the runtime type rather than T, so a derived component is matched
            // and created as itself.
            var copy = destination.GetComponent(type) as T;

            if (!copy)
            {
                copy = destination.AddComponent(type) as T;
            }

            // GetFields() without binding flags returns only public fields, so private serialized
            // state is not copied.
            foreach (FieldInfo fieldInfo in type.GetFields())
            {
                if (!fieldInfo.IsStatic)
                {
                    fieldInfo.SetValue(copy, fieldInfo.GetValue(original));
                }
            }

            foreach (PropertyInfo propertyInfo in type.GetProperties())
            {
                // The name property and obsolete properties are skipped.
                if (propertyInfo.CanWrite && propertyInfo.CanWrite && propertyInfo.Name != "name")
                {
                    if(propertyInfo.IsDefined(typeof(System.ObsoleteAttribute), true))
                        continue;

                    propertyInfo.SetValue(copy, propertyInfo.GetValue(original, null), null);
                }
            }

            return copy as T;
        }
    }
}
