// Stand-in for the Unity engine's UnityEvent: keeps its listeners and calls them on Invoke.
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    [Serializable]
    public abstract class UnityEventBase
    {
        // Runtime listeners are kept outside the event's fields, so that copying or serializing
        // an event (Instantiate, JSON) does not carry them over, as in Unity.
        private static readonly ConditionalWeakTable<UnityEventBase, List<Delegate>> ListenersOf =
            new ConditionalWeakTable<UnityEventBase, List<Delegate>>();

        protected void Add(Delegate call)
        {
            if (call != null)
                ListenersOf.GetOrCreateValue(this).Add(call);
        }

        protected void Remove(Delegate call)
        {
            if (ListenersOf.TryGetValue(this, out List<Delegate> listeners))
                listeners.RemoveAll(listener => listener.Equals(call));
        }

        // A copy, so listeners may add or remove listeners while being called.
        protected Delegate[] Listeners() =>
            ListenersOf.TryGetValue(this, out List<Delegate> listeners) ? listeners.ToArray() : Array.Empty<Delegate>();

        public void RemoveAllListeners() => ListenersOf.Remove(this);
    }

    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        public void AddListener(UnityAction call) => Add(call);

        public void RemoveListener(UnityAction call) => Remove(call);

        public void Invoke()
        {
            foreach (Delegate listener in Listeners())
                ((UnityAction)listener)();
        }
    }

    [Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        public void AddListener(UnityAction<T0> call) => Add(call);

        public void RemoveListener(UnityAction<T0> call) => Remove(call);

        public void Invoke(T0 arg0)
        {
            foreach (Delegate listener in Listeners())
                ((UnityAction<T0>)listener)(arg0);
        }
    }
}
