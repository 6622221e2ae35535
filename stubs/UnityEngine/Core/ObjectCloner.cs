// Stand-in for the Unity engine: Instantiate (deep copy of a GameObject hierarchy, references inside it remapped to the copies).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    internal static class ObjectCloner
    {
        public static Object Instantiate(Object original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation)
        {
            if (!original)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
            if (original is GameObject go)
            {
                return CloneGameObject(go, parent, worldSpace, position, rotation, map);
            }
            if (original is Component c)
            {
                CloneGameObject(c.gameObject, parent, worldSpace, position, rotation, map);
                return (Object)map[c];
            }
            if (original is ScriptableObject so)
            {
                ScriptableObject copy = ScriptableObject.CreateUnawakened(so.GetType());
                map[so] = copy;
                CopyFields(so, copy, map);
                copy.name = so.name + "(Clone)";
                copy.SendCreated();
                return copy;
            }
            // Objects other than GameObjects, components and ScriptableObjects get a memberwise
            // copy here, so their reference fields still point at the same instances as the
            // original's. Unity instead makes an independent copy of such an object, such as a
            // Material.
            Object plain = original.CloneShallow();
            plain.name = original.name + "(Clone)";
            return plain;
        }

        static GameObject CloneGameObject(GameObject original, Transform parent, bool worldSpace, Vector3? position, Quaternion? rotation, Dictionary<object, object> map)
        {
            List<KeyValuePair<Component, Component>> pairs = new List<KeyValuePair<Component, Component>>();
            GameObject root = CloneStructure(original, map, pairs);
            root.name = original.name + "(Clone)";
            foreach (KeyValuePair<Component, Component> p in pairs)
            {
                CopyFields(p.Key, p.Value, map);
            }
            Transform t = root.transform;
            Transform source = original.transform;
            if ((object)parent != null && parent)
            {
                t.SetParent(parent, false);
            }
            if (position.HasValue)
            {
                t.position = position.Value;
                t.rotation = rotation ?? Quaternion.identity;
            }
            else if ((object)parent == null || worldSpace)
            {
                t.position = source.position;
                t.rotation = source.rotation;
                if ((object)parent == null)
                {
                    t.localScale = source.lossyScale;
                }
            }
            EngineLoop.RefreshHierarchy(root);
            return root;
        }

        static GameObject CloneStructure(GameObject original, Dictionary<object, object> map, List<KeyValuePair<Component, Component>> pairs)
        {
            GameObject copy = new GameObject(original.name, original.transform is RectTransform);
            EngineLoop.RegisterGameObject(copy);
            copy.tag = original.tag;
            copy.layer = original.layer;
            copy.isStatic = original.isStatic;
            copy.hideFlags = original.hideFlags;
            copy.SetActiveSilently(original.activeSelf);
            map[original] = copy;
            Transform source = original.transform;
            Transform target = copy.transform;
            map[source] = target;
            target.CopyLocalValues(source);
            foreach (Component c in original.components)
            {
                if (c is Transform || c.destroyed)
                {
                    continue;
                }
                Component cc = (Component)Activator.CreateInstance(c.GetType(), true);
                if (c is Behaviour b)
                {
                    ((Behaviour)cc).SetEnabledSilently(b.enabled);
                }
                copy.AddComponentSilently(cc);
                map[c] = cc;
                pairs.Add(new KeyValuePair<Component, Component>(c, cc));
            }
            foreach (Transform child in source.children)
            {
                if (child.gameObject.destroyed)
                {
                    continue;
                }
                GameObject childCopy = CloneStructure(child.gameObject, map, pairs);
                childCopy.transform.AttachSilently(target);
            }
            return copy;
        }

        internal static void CopyFields(object source, object target, Dictionary<object, object> map)
        {
            foreach (FieldInfo f in SerializedFields.ForCopy(source.GetType()))
            {
                bool engine = SerializedFields.IsEngineType(f.DeclaringType);
                f.SetValue(target, CloneValue(f.GetValue(source), f.FieldType, map, !engine));
            }
        }

        static object CloneValue(object value, Type declaredType, Dictionary<object, object> map, bool serializerRules)
        {
            if (value == null)
            {
                if (serializerRules)
                {
                    // Unity's serializer never keeps null for plain serializable classes and collections.
                    if (declaredType.IsArray)
                    {
                        return Array.CreateInstance(declaredType.GetElementType(), 0);
                    }
                    if (!typeof(Object).IsAssignableFrom(declaredType) && declaredType != typeof(string) && !declaredType.IsInterface
                        && !declaredType.IsAbstract && declaredType.GetConstructor(Type.EmptyTypes) != null)
                    {
                        return Activator.CreateInstance(declaredType);
                    }
                }
                return null;
            }
            if (value is Object o)
            {
                return map.TryGetValue(o, out object mapped) ? mapped : o;
            }
            Type type = value.GetType();
            if (type.IsPrimitive || type.IsEnum || value is string || value is decimal || value is Delegate || value is Type)
            {
                return value;
            }
            if (type.Namespace == "UnityEngine.Events")
            {
                // Listeners added at run time are not copied, as in Unity.
                return Activator.CreateInstance(type, true);
            }
            // The map keeps one copy for each source instance, so two fields that share an
            // instance, or a cycle, still share one copy after cloning. Unity's serializer writes
            // plain serializable classes inline, so in Unity such a shared instance becomes
            // separate copies.
            if (!type.IsValueType && map.TryGetValue(value, out object done))
            {
                return done;
            }
            if (value is Array array)
            {
                Type elementType = type.GetElementType();
                Array copy = Array.CreateInstance(elementType, array.Length);
                map[value] = copy;
                for (int i = 0; i < array.Length; i++)
                {
                    copy.SetValue(CloneValue(array.GetValue(i), elementType, map, false), i);
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                Type elementType = type.GetGenericArguments()[0];
                IList copy = (IList)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (object item in (IList)value)
                {
                    copy.Add(CloneValue(item, elementType, map, false));
                }
                return copy;
            }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Dictionary<,>))
            {
                IDictionary copy = (IDictionary)Activator.CreateInstance(type);
                map[value] = copy;
                foreach (DictionaryEntry e in (IDictionary)value)
                {
                    copy[e.Key] = CloneValue(e.Value, typeof(object), map, false);
                }
                return copy;
            }
            if (type.IsValueType)
            {
                if (HasReferenceFields(type))
                {
                    object boxed = RuntimeHelpers.GetUninitializedObject(type);
                    CopyAllOrSerialized(value, boxed, map, false);
                    return boxed;
                }
                return value;
            }
            if (SerializedFields.IsEngineType(type) || type.IsDefined(typeof(SerializableAttribute), false))
            {
                bool constructed = type.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null;
                object copy = constructed ? Activator.CreateInstance(type, true) : RuntimeHelpers.GetUninitializedObject(type);
                map[value] = copy;
                CopyAllOrSerialized(value, copy, map, constructed);
                return copy;
            }
            return value;
        }

        // Engine types: every field; game types: serialized fields cloned, the others left as constructed (or copied if not constructed).
        static void CopyAllOrSerialized(object source, object target, Dictionary<object, object> map, bool constructed)
        {
            Type type = source.GetType();
            bool engine = SerializedFields.IsEngineType(type);
            for (Type t = type; t != null && t != typeof(object) && t != typeof(ValueType); t = t.BaseType)
            {
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                {
                    if (f.IsLiteral)
                    {
                        continue;
                    }
                    object v = f.GetValue(source);
                    if (engine || SerializedFields.IsSerialized(f))
                    {
                        f.SetValue(target, CloneValue(v, f.FieldType, map, !engine));
                    }
                    else if (!constructed)
                    {
                        f.SetValue(target, v);
                    }
                }
            }
        }

        static readonly Dictionary<Type, bool> referenceFieldCache = new Dictionary<Type, bool>();

        static bool HasReferenceFields(Type type)
        {
            if (!referenceFieldCache.TryGetValue(type, out bool has))
            {
                has = false;
                foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    Type ft = f.FieldType;
                    if (!ft.IsPrimitive && !ft.IsEnum && (!ft.IsValueType || HasReferenceFields(ft)))
                    {
                        has = true;
                        break;
                    }
                }
                referenceFieldCache[type] = has;
            }
            return has;
        }
    }
}
