// Working replacement of Zenject (written from the calls in src/): the fluent bind chain (To, From*, As*, NonLazy...).
using System;
using System.Collections.Generic;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Zenject
{
    public class NonLazyBinder
    {
        internal readonly DiContainer Container;
        internal readonly Binding Binding;

        internal NonLazyBinder(DiContainer container, Binding binding)
        {
            Container = container;
            Binding = binding;
        }

        /// <summary>
        /// This stub's NonLazy returns nothing, so the bind chain ends here, whereas Zenject's
        /// NonLazy returns a further binder that the chain can continue from.
        /// </summary>
        public void NonLazy()
        {
            Binding.NonLazy = true;
        }
    }

    public class ArgNonLazyBinder : NonLazyBinder
    {
        internal ArgNonLazyBinder(DiContainer container, Binding binding) : base(container, binding)
        {
        }

        public NonLazyBinder WithArguments(params object[] args)
        {
            Binding.Arguments = args;
            return this;
        }
    }

    public class ScopeArgNonLazyBinder : ArgNonLazyBinder
    {
        internal ScopeArgNonLazyBinder(DiContainer container, Binding binding) : base(container, binding)
        {
        }

        public ArgNonLazyBinder AsSingle()
        {
            Binding.Scope = BindScope.Single;
            return this;
        }

        public ArgNonLazyBinder AsCached()
        {
            Binding.Scope = BindScope.Cached;
            return this;
        }

        public ArgNonLazyBinder AsTransient()
        {
            Binding.Scope = BindScope.Transient;
            return this;
        }
    }

    public class NameTransformScopeArgNonLazyBinder : ScopeArgNonLazyBinder
    {
        internal NameTransformScopeArgNonLazyBinder(DiContainer container, Binding binding) : base(container, binding)
        {
        }

        public NameTransformScopeArgNonLazyBinder WithGameObjectName(string gameObjectName)
        {
            Binding.GameObjectName = gameObjectName;
            return this;
        }

        public NameTransformScopeArgNonLazyBinder UnderTransformGroup(string groupName)
        {
            Binding.GroupName = groupName;
            return this;
        }

        public NameTransformScopeArgNonLazyBinder UnderTransform(Transform parent)
        {
            Binding.ParentTransform = parent;
            return this;
        }
    }

    public class FromBinder : ScopeArgNonLazyBinder
    {
        internal FromBinder(DiContainer container, Binding binding) : base(container, binding)
        {
        }

        public ScopeArgNonLazyBinder FromNew()
        {
            Binding.Provider = null;
            return this;
        }

        public ScopeArgNonLazyBinder FromInstance(object instance)
        {
            Binding.Provider = (container, concrete, deferred) =>
            {
                deferred.Add(() => container.LazyInject(instance));
                return new List<object> { instance };
            };
            return this;
        }

        public ScopeArgNonLazyBinder FromResolve()
        {
            Binding.Provider = (container, concrete, deferred) => new List<object> { container.Resolve(concrete) };
            return this;
        }

        public ScopeArgNonLazyBinder FromResolveGetter<TObj, TContract>(Func<TObj, TContract> getter)
        {
            Binding.Provider = (container, concrete, deferred) => new List<object> { getter(container.Resolve<TObj>()) };
            return this;
        }

        public NameTransformScopeArgNonLazyBinder FromComponentInNewPrefab(Object prefab)
        {
            return FromNewPrefab(prefab, false);
        }

        public NameTransformScopeArgNonLazyBinder FromComponentsInNewPrefab(Object prefab)
        {
            return FromNewPrefab(prefab, true);
        }

        public ScopeArgNonLazyBinder FromComponentInHierarchy()
        {
            return FromHierarchy(false);
        }

        public ScopeArgNonLazyBinder FromComponentsInHierarchy()
        {
            return FromHierarchy(true);
        }

        // One prefab copy per bind statement (unless transient); each contract takes its component(s) from it.
        private NameTransformScopeArgNonLazyBinder FromNewPrefab(Object prefab, bool all)
        {
            Binding binding = Binding;
            Binding.Provider = (container, concrete, deferred) =>
            {
                GameObject copy = binding.Scope == BindScope.Transient ? null : binding.PrefabInstance;
                if (copy == null)
                {
                    Transform parent = binding.ParentTransform != null ? binding.ParentTransform
                        : binding.GroupName != null ? container.GetOrCreateGroup(binding.GroupName)
                        : container.DefaultParent;
                    GameObject created = container.CopyPrefab(prefab, parent, null, null, binding.GameObjectName,
                        out bool makeActive);
                    binding.PrefabInstance = created;
                    copy = created;
                    deferred.Add(() => container.InjectGameObject(created, makeActive));
                }
                List<object> found = new List<object>();
                foreach (Component component in copy.GetComponentsInChildren(concrete, true))
                {
                    found.Add(component);
                    if (!all)
                    {
                        break;
                    }
                }
                if (found.Count == 0)
                {
                    throw new ZenjectException("Could not find component '" + concrete + "' on prefab '" + copy.name + "'.");
                }
                return found;
            };
            return new NameTransformScopeArgNonLazyBinder(Container, Binding);
        }

        private ScopeArgNonLazyBinder FromHierarchy(bool all)
        {
            Binding.Provider = (container, concrete, deferred) =>
            {
                List<object> found = new List<object>();
                foreach (GameObject root in container.HierarchyRoots())
                {
                    foreach (Component component in root.GetComponentsInChildren(concrete, true))
                    {
                        found.Add(component);
                        if (!all)
                        {
                            return found;
                        }
                    }
                }
                if (!all)
                {
                    throw new ZenjectException("Could not find component '" + concrete + "' in the scene hierarchy.");
                }
                return found;
            };
            return this;
        }
    }

    public class ConcreteIdBinderGeneric<TContract> : FromBinder
    {
        internal ConcreteIdBinderGeneric(DiContainer container, Binding binding) : base(container, binding)
        {
        }

        public ConcreteIdBinderGeneric<TContract> WithId(object id)
        {
            Binding.Id = id;
            return this;
        }

        public FromBinder To<TConcrete>() where TConcrete : TContract
        {
            Binding.ConcreteType = typeof(TConcrete);
            return this;
        }

        public ScopeArgNonLazyBinder FromResolveGetter<TObj>(Func<TObj, TContract> getter)
        {
            return FromResolveGetter<TObj, TContract>(getter);
        }
    }
}
