// Stand-in for the Unity engine: ScriptableObject (CreateInstance calls Awake and OnEnable).
using System;

namespace UnityEngine
{
    public class ScriptableObject : Object
    {
        bool enabledMessageSent;

        public ScriptableObject()
        {
        }

        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));

        public static ScriptableObject CreateInstance(Type type)
        {
            ScriptableObject so = CreateUnawakened(type);
            so.SendCreated();
            return so;
        }

        public static ScriptableObject CreateInstance(string className)
        {
            foreach (System.Reflection.Assembly a in AppDomain.CurrentDomain.GetAssemblies())
            {
                foreach (Type t in a.GetTypes())
                {
                    if (t.Name == className && typeof(ScriptableObject).IsAssignableFrom(t))
                    {
                        return CreateInstance(t);
                    }
                }
            }
            return null;
        }

        // Instance whose fields can be filled before Awake/OnEnable (as when an asset is loaded).
        internal static ScriptableObject CreateUnawakened(Type type)
        {
            ScriptableObject so = (ScriptableObject)Activator.CreateInstance(type, true);
            EngineLoop.RegisterScriptableObject(so);
            return so;
        }

        internal void SendCreated()
        {
            MessageCache.Messages m = MessageCache.Get(GetType());
            MessageCache.Call(this, m.Awake);
            if (!destroyed)
            {
                enabledMessageSent = true;
                MessageCache.Call(this, m.OnEnable);
            }
        }

        internal override void DestroyNow()
        {
            MessageCache.Messages m = MessageCache.Get(GetType());
            if (enabledMessageSent)
            {
                enabledMessageSent = false;
                MessageCache.Call(this, m.OnDisable);
            }
            MessageCache.Call(this, m.OnDestroy);
            destroyed = true;
        }
    }
}
