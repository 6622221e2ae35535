// Working replacement of Zenject (written from the calls in src/): one bind statement and how it makes its instances.
using System;
using System.Collections.Generic;

namespace Zenject
{
    internal enum BindScope
    {
        Transient,
        Single,
        Cached
    }

    // Makes the instances of a binding for one concrete type; member injection that may be deferred
    // (so that singletons are cached before their [Inject] members run) goes into the list of actions.
    internal delegate List<object> BindingProvider(DiContainer container, Type concreteType, List<Action> deferred);

    internal sealed class Binding
    {
        public readonly List<Type> Contracts;
        public object Id;
        public Type ConcreteType;
        public BindingProvider Provider;
        public BindScope Scope = BindScope.Transient;
        public bool NonLazy;
        public object[] Arguments;

        // Prefab options (FromComponent(s)InNewPrefab).
        public string GameObjectName;
        public string GroupName;
        public UnityEngine.Transform ParentTransform;
        public UnityEngine.GameObject PrefabInstance;

        public readonly Dictionary<Type, List<object>> Cache = new Dictionary<Type, List<object>>();

        public Binding(IEnumerable<Type> contracts)
        {
            Contracts = new List<Type>(contracts);
        }

        public Type ConcreteFor(Type requested, Type contractKey)
        {
            Type concrete = ConcreteType ?? contractKey;
            if (concrete.IsGenericTypeDefinition)
            {
                concrete = concrete.MakeGenericType(requested.GetGenericArguments());
            }
            return concrete;
        }
    }
}
