// Stand-in for the Unity engine: finds and calls the lifecycle messages of a MonoBehaviour by reflection.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class MessageCache
    {
        internal sealed class Messages
        {
            public MethodInfo Awake;
            public MethodInfo OnEnable;
            public MethodInfo Start;
            public MethodInfo Update;
            public MethodInfo LateUpdate;
            public MethodInfo FixedUpdate;
            public MethodInfo OnDisable;
            public MethodInfo OnDestroy;
            public MethodInfo OnApplicationQuit;
            public MethodInfo OnApplicationFocus;
            public MethodInfo OnApplicationPause;
        }

        const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        static readonly Dictionary<Type, Messages> cache = new Dictionary<Type, Messages>();

        public static Messages Get(Type type)
        {
            if (!cache.TryGetValue(type, out Messages m))
            {
                m = new Messages
                {
                    Awake = Find(type, "Awake", 0),
                    OnEnable = Find(type, "OnEnable", 0),
                    Start = Find(type, "Start", 0),
                    Update = Find(type, "Update", 0),
                    LateUpdate = Find(type, "LateUpdate", 0),
                    FixedUpdate = Find(type, "FixedUpdate", 0),
                    OnDisable = Find(type, "OnDisable", 0),
                    OnDestroy = Find(type, "OnDestroy", 0),
                    OnApplicationQuit = Find(type, "OnApplicationQuit", 0),
                    OnApplicationFocus = Find(type, "OnApplicationFocus", 1),
                    OnApplicationPause = Find(type, "OnApplicationPause", 1)
                };
                cache[type] = m;
            }
            return m;
        }

        // Most derived instance method with that name and parameter count, public or not, below MonoBehaviour/ScriptableObject.
        public static MethodInfo Find(Type type, string name, int parameterCount)
        {
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject); t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == parameterCount)
                    {
                        return m;
                    }
                }
            }
            return null;
        }

        public static object Call(Object target, MethodInfo method, object[] args = null)
        {
            if (method == null)
            {
                return null;
            }
            try
            {
                return method.Invoke(target, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e, target);
            }
            return null;
        }

        public static bool Send(MonoBehaviour target, string name, object value)
        {
            MethodInfo m = Find(target.GetType(), name, 1);
            if (m != null && value != null)
            {
                Call(target, m, new[] { value });
                return true;
            }
            m = Find(target.GetType(), name, 0);
            if (m != null)
            {
                Call(target, m);
                return true;
            }
            m = Find(target.GetType(), name, 1);
            if (m != null)
            {
                Call(target, m, new[] { value });
                return true;
            }
            return false;
        }
    }
}
