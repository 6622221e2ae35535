// Working replacement of Zenject (written from the calls in src/): the DiContainer (bind, resolve, instantiate, inject).
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class DiContainer
    {
        private readonly DiContainer _parent;
        private readonly Context _context;
        private readonly List<Binding> _bindings = new List<Binding>();
        private readonly Dictionary<Type, List<Binding>> _bindingsByContract = new Dictionary<Type, List<Binding>>();
        private readonly List<object> _injectQueue = new List<object>();
        private readonly HashSet<object> _lazyInjected = new HashSet<object>(ReferenceEqualityComparer.Instance);
        private readonly HashSet<(Binding, Type)> _constructing = new HashSet<(Binding, Type)>();

        internal DiContainer(DiContainer parent, Context context, Transform defaultParent)
        {
            _parent = parent;
            _context = context;
            DefaultParent = defaultParent;
            BindInstance(this);
        }

        // Where new prefab copies go when no parent is given (the project context keeps them across scenes).
        internal Transform DefaultParent { get; }

        // ---- Binding ----

        public ConcreteIdBinderGeneric<TContract> Bind<TContract>()
        {
            return new ConcreteIdBinderGeneric<TContract>(this, AddBinding(new[] { typeof(TContract) }, null));
        }

        public FromBinder Bind<TContract1, TContract2>()
        {
            return new FromBinder(this, AddBinding(new[] { typeof(TContract1), typeof(TContract2) }, null));
        }

        public FromBinder Bind(params Type[] contractTypes)
        {
            return new FromBinder(this, AddBinding(contractTypes, null));
        }

        public FromBinder BindInterfacesTo<T>()
        {
            return new FromBinder(this, AddBinding(typeof(T).GetInterfaces(), typeof(T)));
        }

        public FromBinder BindInterfacesAndSelfTo<T>()
        {
            return BindInterfacesAndSelfTo(typeof(T));
        }

        public FromBinder BindInterfacesAndSelfTo(Type type)
        {
            List<Type> contracts = new List<Type> { type };
            contracts.AddRange(type.GetInterfaces());
            return new FromBinder(this, AddBinding(contracts, type));
        }

        public ScopeArgNonLazyBinder BindInstance<TContract>(TContract instance)
        {
            FromBinder binder = new FromBinder(this, AddBinding(new[] { typeof(TContract) }, null));
            return binder.FromInstance(instance);
        }

        private Binding AddBinding(IEnumerable<Type> contracts, Type concreteType)
        {
            Binding binding = new Binding(contracts) { ConcreteType = concreteType };
            _bindings.Add(binding);
            foreach (Type contract in binding.Contracts)
            {
                if (!_bindingsByContract.TryGetValue(contract, out List<Binding> list))
                {
                    list = new List<Binding>();
                    _bindingsByContract.Add(contract, list);
                }
                list.Add(binding);
            }
            return binding;
        }

        // ---- Resolving ----

        public T Resolve<T>()
        {
            return (T)Resolve(typeof(T));
        }

        public object Resolve(Type type)
        {
            if (!TryResolve(type, null, out object result))
            {
                throw new ZenjectException("Unable to resolve '" + Describe(type, null) + "': there is no binding for it.");
            }
            return result;
        }

        internal bool TryResolve(Type type, object id, out object result)
        {
            for (DiContainer container = this; container != null; container = container._parent)
            {
                List<(Binding, Type)> matches = container.FindLocalBindings(type, id);
                if (matches.Count == 0)
                {
                    continue;
                }
                List<object> instances = new List<object>();
                foreach ((Binding binding, Type key) in matches)
                {
                    instances.AddRange(container.GetInstances(binding, type, key));
                }
                if (instances.Count > 1)
                {
                    throw new ZenjectException("Found multiple matches when only one was expected for '"
                        + Describe(type, id) + "'.");
                }
                result = instances.Count == 1 ? instances[0] : null;
                return instances.Count == 1;
            }
            result = null;
            return false;
        }

        internal List<object> ResolveAllLocal(Type type)
        {
            List<object> result = new List<object>();
            foreach ((Binding binding, Type key) in FindLocalBindings(type, null))
            {
                result.AddRange(GetInstances(binding, type, key));
            }
            return result;
        }

        private List<(Binding, Type)> FindLocalBindings(Type type, object id)
        {
            List<(Binding, Type)> result = new List<(Binding, Type)>();
            AddMatches(type, id, result);
            if (result.Count == 0 && type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                AddMatches(type.GetGenericTypeDefinition(), id, result);
            }
            return result;
        }

        private void AddMatches(Type key, object id, List<(Binding, Type)> result)
        {
            if (_bindingsByContract.TryGetValue(key, out List<Binding> list))
            {
                foreach (Binding binding in list)
                {
                    if (Equals(binding.Id, id))
                    {
                        result.Add((binding, key));
                    }
                }
            }
        }

        private List<object> GetInstances(Binding binding, Type requested, Type key)
        {
            Type concrete = binding.ConcreteFor(requested, key);
            if (binding.Scope != BindScope.Transient && binding.Cache.TryGetValue(concrete, out List<object> cached))
            {
                return cached;
            }
            if (!_constructing.Add((binding, concrete)))
            {
                throw new ZenjectException("Circular dependency found while creating '" + concrete + "'.");
            }
            List<Action> deferred = new List<Action>();
            List<object> instances;
            try
            {
                instances = binding.Provider != null
                    ? binding.Provider(this, concrete, deferred)
                    : new List<object> { NewInstance(concrete, binding.Arguments, deferred) };
            }
            finally
            {
                _constructing.Remove((binding, concrete));
            }
            if (binding.Scope != BindScope.Transient)
            {
                binding.Cache[concrete] = instances;
            }
            foreach (Action action in deferred)
            {
                action();
            }
            return instances;
        }

        // Injects the queued objects, then makes the NonLazy bindings (as a context does once installed).
        internal void ResolveRoots()
        {
            foreach (object instance in _injectQueue.ToArray())
            {
                LazyInject(instance);
            }
            _injectQueue.Clear();
            foreach (Binding binding in _bindings.ToArray())
            {
                if (binding.NonLazy)
                {
                    foreach (Type contract in binding.Contracts)
                    {
                        GetInstances(binding, contract, contract);
                    }
                }
            }
        }

        internal void QueueForInject(object instance)
        {
            _injectQueue.Add(instance);
        }

        // Injects an object handed to the container (FromInstance, scene objects) only once.
        internal void LazyInject(object instance)
        {
            if (instance != null && _lazyInjected.Add(instance))
            {
                InjectMembers(instance, null);
            }
        }

        // ---- Instantiating and injecting ----

        public T Instantiate<T>()
        {
            return (T)Instantiate(typeof(T), null);
        }

        public T Instantiate<T>(IEnumerable<object> extraArgs)
        {
            return (T)Instantiate(typeof(T), extraArgs);
        }

        public object Instantiate(Type concreteType)
        {
            return Instantiate(concreteType, null);
        }

        public object Instantiate(Type concreteType, IEnumerable<object> extraArgs)
        {
            List<object> args = extraArgs == null ? null : new List<object>(extraArgs);
            List<Action> deferred = new List<Action>();
            // Any extra argument that no constructor parameter or [Inject] member takes is dropped
            // here without error. Zenject throws when extra arguments are left over after
            // injection.
            object instance = NewInstance(concreteType, args == null ? null : args.ToArray(), deferred);
            foreach (Action action in deferred)
            {
                action();
            }
            return instance;
        }

        public void Inject(object injectable)
        {
            InjectMembers(injectable, null);
            _lazyInjected.Add(injectable);
        }

        public GameObject InstantiatePrefab(Object prefab)
        {
            return InstantiatePrefab(prefab, null);
        }

        public GameObject InstantiatePrefab(Object prefab, Transform parentTransform)
        {
            GameObject copy = CopyPrefab(prefab, parentTransform ?? DefaultParent, null, null, null, out bool makeActive);
            InjectGameObject(copy, makeActive);
            return copy;
        }

        public GameObject InstantiatePrefab(Object prefab, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            GameObject copy = CopyPrefab(prefab, parentTransform ?? DefaultParent, position, rotation, null, out bool makeActive);
            InjectGameObject(copy, makeActive);
            return copy;
        }

        public T InstantiatePrefabForComponent<T>(Object prefab)
        {
            return InstantiatePrefabForComponent<T>(prefab, null);
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, Transform parentTransform)
        {
            return ComponentOf<T>(InstantiatePrefab(prefab, parentTransform));
        }

        public T InstantiatePrefabForComponent<T>(Object prefab, Vector3 position, Quaternion rotation, Transform parentTransform)
        {
            return ComponentOf<T>(InstantiatePrefab(prefab, position, rotation, parentTransform));
        }

        public T InstantiateComponent<T>(GameObject gameObject) where T : Component
        {
            return (T)InstantiateComponent(typeof(T), gameObject);
        }

        public Component InstantiateComponent(Type componentType, GameObject gameObject)
        {
            Component component = gameObject.AddComponent(componentType);
            Inject(component);
            return component;
        }

        private static T ComponentOf<T>(GameObject gameObject)
        {
            Component component = gameObject.GetComponentInChildren(typeof(T), true);
            if ((object)component == null)
            {
                throw new ZenjectException("Could not find component '" + typeof(T) + "' on prefab copy '" + gameObject.name + "'.");
            }
            return (T)(object)component;
        }

        // Copies a prefab while it is switched off, so that no Awake runs before the copy is injected.
        internal GameObject CopyPrefab(Object prefab, Transform parent, Vector3? position, Quaternion? rotation,
            string name, out bool makeActive)
        {
            GameObject prefabObject = prefab as GameObject;
            if ((object)prefabObject == null && prefab is Component prefabComponent)
            {
                prefabObject = prefabComponent.gameObject;
            }
            if (prefabObject == null)
            {
                throw new ZenjectException("Expected a prefab (GameObject or Component) to instantiate but found null.");
            }
            makeActive = prefabObject.activeSelf;
            GameObject copy;
            if (makeActive)
            {
                prefabObject.SetActive(false);
            }
            try
            {
                copy = position.HasValue
                    ? (GameObject)Object.Instantiate(prefabObject, position.Value, rotation.Value, parent)
                    : (GameObject)Object.Instantiate(prefabObject, parent);
            }
            finally
            {
                if (makeActive)
                {
                    prefabObject.SetActive(true);
                }
            }
            if (name != null)
            {
                copy.name = name;
            }
            return copy;
        }

        internal void InjectGameObject(GameObject gameObject, bool makeActive)
        {
            foreach (MonoBehaviour behaviour in gameObject.GetComponentsInChildren<MonoBehaviour>(true))
            {
                Inject(behaviour);
            }
            if (makeActive)
            {
                gameObject.SetActive(true);
            }
        }

        internal Transform GetOrCreateGroup(string groupName)
        {
            if (DefaultParent != null)
            {
                Transform child = DefaultParent.Find(groupName);
                if (child != null)
                {
                    return child;
                }
            }
            else
            {
                foreach (GameObject root in HierarchyRoots())
                {
                    if (root.name == groupName)
                    {
                        return root.transform;
                    }
                }
            }
            GameObject group = new GameObject(groupName);
            if (DefaultParent != null)
            {
                group.transform.SetParent(DefaultParent, false);
            }
            return group.transform;
        }

        internal GameObject[] HierarchyRoots()
        {
            return _context != null
                ? _context.gameObject.scene.GetRootGameObjects()
                : UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects();
        }

        // Calls the constructor now; the [Inject] members are filled by a deferred action.
        private object NewInstance(Type concreteType, object[] arguments, List<Action> deferred)
        {
            if (concreteType.IsAbstract || concreteType.IsInterface)
            {
                throw new ZenjectException("Unable to resolve '" + concreteType + "': there is no binding for it.");
            }
            InjectTypeInfo info = InjectTypeInfo.Get(concreteType);
            if (info.Constructor == null)
            {
                throw new ZenjectException("Type '" + concreteType + "' has no constructor to use.");
            }
            List<object> args = arguments == null ? null : new List<object>(arguments);
            ParameterInfo[] parameters = info.Constructor.GetParameters();
            object[] values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                values[i] = ResolveParameter(parameters[i], args, concreteType);
            }
            object instance;
            try
            {
                instance = info.Constructor.Invoke(values);
            }
            catch (TargetInvocationException e)
            {
                // The constructor's own exception is rethrown here with its stack kept. Zenject
                // instead wraps it in a ZenjectException that names the type being instantiated.
                ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                throw;
            }
            deferred.Add(() => InjectMembers(instance, args));
            return instance;
        }

        private void InjectMembers(object instance, List<object> args)
        {
            Type type = instance.GetType();
            InjectTypeInfo info = InjectTypeInfo.Get(type);
            foreach (InjectTypeInfo.Member member in info.Members)
            {
                object value = ResolveValue(member.Type, member.Id, member.Optional, null, args, type);
                if (member.Field != null)
                {
                    member.Field.SetValue(instance, value);
                }
                else
                {
                    member.Property.SetValue(instance, value);
                }
            }
            foreach (MethodInfo method in info.Methods)
            {
                ParameterInfo[] parameters = method.GetParameters();
                object[] values = new object[parameters.Length];
                for (int i = 0; i < parameters.Length; i++)
                {
                    values[i] = ResolveParameter(parameters[i], args, type);
                }
                try
                {
                    method.Invoke(instance, values);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        private object ResolveParameter(ParameterInfo parameter, List<object> args, Type owner)
        {
            InjectTypeInfo.ReadAttributes(parameter, out object id, out bool optional);
            return ResolveValue(parameter.ParameterType, id, optional || parameter.HasDefaultValue,
                parameter.HasDefaultValue ? parameter.DefaultValue : null, args, owner);
        }

        private object ResolveValue(Type type, object id, bool optional, object defaultValue, List<object> args, Type owner)
        {
            if (args != null)
            {
                for (int i = 0; i < args.Count; i++)
                {
                    if (args[i] != null && type.IsInstanceOfType(args[i]))
                    {
                        object arg = args[i];
                        args.RemoveAt(i);
                        return arg;
                    }
                }
            }
            if (TryResolve(type, id, out object value))
            {
                return value;
            }
            if (optional)
            {
                return defaultValue ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            }
            throw new ZenjectException("Unable to resolve '" + Describe(type, id) + "' while building object with type '"
                + owner + "'.");
        }

        private static string Describe(Type type, object id)
        {
            return id == null ? type.ToString() : type + "' with ID '" + id;
        }
    }
}
