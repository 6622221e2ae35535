// Stand-in for the Unity engine: which fields Unity's serializer would keep (used by Instantiate, JsonUtility and Resources).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    internal static class SerializedFields
    {
        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, FieldInfo[]> cache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> odinGraphCache = new Dictionary<Type, FieldInfo[]>();
        static readonly Dictionary<Type, FieldInfo[]> allCache = new Dictionary<Type, FieldInfo[]>();

        // Types written by the stand-ins themselves: all their fields are state worth copying.
        public static bool IsEngineType(Type t)
        {
            string ns = t.Namespace;
            return ns != null && (ns == "UnityEngine" || ns.StartsWith("UnityEngine.", StringComparison.Ordinal) || ns == "TMPro");
        }

        static bool IsCoreBase(Type t)
        {
            return t == typeof(Object) || t == typeof(Component) || t == typeof(Behaviour) || t == typeof(MonoBehaviour)
                || t == typeof(ScriptableObject) || t == typeof(Transform) || t == typeof(RectTransform) || t == typeof(GameObject)
                || t == typeof(object) || t == typeof(ValueType);
        }

        // Fields Unity would serialize: public or [SerializeField], not static/readonly/[NonSerialized], of a serializable type.
        public static FieldInfo[] Of(Type type, bool odinGraph = false)
        {
            Dictionary<Type, FieldInfo[]> cache = odinGraph ? odinGraphCache : SerializedFields.cache;
            if (!cache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                bool odin = IsOdinSerialized(type) || odinGraph && !typeof(Object).IsAssignableFrom(type);
                for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                {
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (odin ? IsOdinSerialized(f) : IsSerialized(f))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                cache[type] = fields;
            }
            return fields;
        }

        // Fields copied on Instantiate: everything declared by the stand-ins, the serialized fields of game types.
        public static FieldInfo[] ForCopy(Type type)
        {
            if (!allCache.TryGetValue(type, out FieldInfo[] fields))
            {
                List<FieldInfo> list = new List<FieldInfo>();
                bool odin = IsOdinSerialized(type);
                for (Type t = type; t != null && !IsCoreBase(t); t = t.BaseType)
                {
                    bool engine = IsEngineType(t);
                    foreach (FieldInfo f in t.GetFields(Flags))
                    {
                        if (engine ? !f.IsLiteral : odin ? IsOdinSerialized(f) : IsSerialized(f))
                        {
                            list.Add(f);
                        }
                    }
                }
                fields = list.ToArray();
                allCache[type] = fields;
            }
            return fields;
        }

        public static bool IsSerialized(FieldInfo f)
        {
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || f.IsNotSerialized)
            {
                return false;
            }
            if (f.IsDefined(typeof(SerializeReference), true))
            {
                return true;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(f.FieldType, true);
        }

        // Odin's serialized bases (Sirenix' SerializedScriptableObject, SerializedMonoBehaviour) also keep
        // what Unity skips: fields of abstract, interface and dictionary types, and [OdinSerialize] ones.
        internal static bool IsOdinSerialized(Type type)
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                if (t.Namespace == "Sirenix.OdinInspector" && t.Name.StartsWith("Serialized", StringComparison.Ordinal))
                {
                    return true;
                }
            }
            return false;
        }

        static bool IsOdinSerialized(FieldInfo f)
        {
            bool odinSerialize = Attribute.GetCustomAttributes(f).Any(a => a.GetType().Name == "OdinSerializeAttribute");
            if (f.IsStatic || f.IsLiteral || f.IsInitOnly || (f.IsNotSerialized && !odinSerialize))
            {
                return false;
            }
            return (f.IsPublic || odinSerialize || f.IsDefined(typeof(SerializeField), true))
                && !typeof(Delegate).IsAssignableFrom(f.FieldType);
        }

        public static bool IsSerializableType(Type t, bool allowCollection)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (allowCollection && t.IsArray && t.GetArrayRank() == 1)
            {
                return IsSerializableType(t.GetElementType(), false);
            }
            if (allowCollection && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0], false);
            }
            if (t.IsInterface || t.IsAbstract || t.IsGenericTypeDefinition || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                return false;
            }
            return IsEngineType(t) || t.IsDefined(typeof(SerializableAttribute), false);
        }
    }
}
