// Working replacement of DesperateDevs.Utils (written from the calls in src/): copies public fields and properties between objects.
using System;
using System.Reflection;

namespace DesperateDevs.Utils
{
    public static class PublicMemberInfoExtension
    {
        // A new instance of the same type with the same public field and property values (a shallow copy).
        public static object PublicMemberClone(this object obj)
        {
            var clone = Activator.CreateInstance(obj.GetType());
            obj.CopyPublicMemberValues(clone);
            return clone;
        }

        public static void CopyPublicMemberValues(this object source, object target)
        {
            var type = source.GetType();
            foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (!field.IsInitOnly)
                {
                    field.SetValue(target, field.GetValue(source));
                }
            }

            foreach (var property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
                {
                    property.SetValue(target, property.GetValue(source));
                }
            }
        }
    }
}
