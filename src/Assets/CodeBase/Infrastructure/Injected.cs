/*
 * Holds one static Zenject DiContainer and routes prefab instantiation, component adding and
 * injection through it, so objects created from plain code still receive their [Inject]
 * dependencies. UseContainer sets the container and ReleaseContainer clears it. Every Instantiate
 * overload and both AddInjectedComponent extensions throw NullReferenceException while no
 * container is set, so callers must run between those two calls.
 */
using System;
using Zenject;
using Object = UnityEngine.Object;

namespace Assets.CodeBase.Infrastructure
{
    public static class Injected
    {
        /// <summary>
        /// One field is shared by all callers in the process, so only one container is in use at a
        /// time.
        /// </summary>
        private static DiContainer _container;

        /// <summary>
        /// The container set by UseContainer (the location's while one is loaded), or null.
        /// </summary>
        public static DiContainer Container => _container;

        /// <summary>
        /// Replaces any container that is already set; the previous one is neither kept nor
        /// restored.
        /// </summary>
        public static void UseContainer(DiContainer container)
        {
            _container = container;
        }
        
        #region Instantiate Overloads
        
        /// <summary>
        /// InstantiatePrefabForComponent creates the prefab instance, injects it, and returns the
        /// component of type T found on it.
        /// </summary>
        public static T Instantiate<T>(T prefab) where T : Object
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefabForComponent<T>(prefab);
        }
        
        public static UnityEngine.GameObject Instantiate(UnityEngine.GameObject prefab)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefab(prefab);
        }
      
        /// <summary>
        /// Passes null as the parent, so the instance is created at the scene root.
        /// </summary>
        public static UnityEngine.GameObject Instantiate(UnityEngine.GameObject prefab, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefab(prefab, position, rotation, null);
        }

        public static T Instantiate<T>(T prefab, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation) where T : UnityEngine.Component 
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefabForComponent<T>(prefab, position, rotation, null);
        }

        public static T Instantiate<T>(T prefab, UnityEngine.Transform parent) where T : UnityEngine.Component 
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefabForComponent<T>(prefab,parent);
        }
        
        /// <summary>
        /// Uses Quaternion.identity as the rotation, so the instance is placed unrotated under the
        /// given parent.
        /// </summary>
        public static T Instantiate<T>(T prefab, UnityEngine.Vector3 position, UnityEngine.Transform parent) where T : UnityEngine.Component 
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefabForComponent<T>(prefab, position, UnityEngine.Quaternion.identity, parent);
        }
        
        public static T Instantiate<T>(T prefab, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, UnityEngine.Transform parent) where T : UnityEngine.Component 
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefabForComponent<T>(prefab, position, rotation, parent);
        }

        public static UnityEngine.GameObject Instantiate(UnityEngine.GameObject prefab, UnityEngine.Transform parent)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return (_container.InstantiatePrefab(prefab, parent));
        }
        
        /// <summary>
        /// Like the generic overload above, the rotation is Quaternion.identity and only the
        /// position and parent come from the caller.
        /// </summary>
        public static UnityEngine.GameObject Instantiate(UnityEngine.GameObject prefab, UnityEngine.Vector3 position, UnityEngine.Transform parent)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefab(prefab, position, UnityEngine.Quaternion.identity, parent);
        }

        public static UnityEngine.GameObject Instantiate(UnityEngine.GameObject prefab, UnityEngine.Vector3 position, UnityEngine.Quaternion rotation, UnityEngine.Transform parent)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiatePrefab(prefab, position, rotation, parent);
        }
        #endregion

        /// <summary>
        /// As an extension on GameObject, Zenject adds a component of componentType to that object,
        /// injects it, and returns it typed only as Component.
        /// </summary>
        public static UnityEngine.Component AddInjectedComponent(this UnityEngine.GameObject gameObject, Type componentType)
        {
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiateComponent(componentType, gameObject);
        }
        
        public static T AddInjectedComponent<T>(this UnityEngine.GameObject gameObject) where T : UnityEngine.Component
        {      
            if (_container == null)
            {
                throw new NullReferenceException("InjectedPrefabs container is null");
            }
            return _container.InstantiateComponent<T>(gameObject);
        }

        /// <summary>
        /// Fills the [Inject] members and methods of an object that already exists, using the
        /// current container.
        /// </summary>
        public static void Inject(object injectable)
        {
            _container.Inject(injectable);
        }

        /// <summary>
        /// After this call, every Instantiate and AddInjectedComponent call throws until
        /// UseContainer is called again.
        /// </summary>
        public static void ReleaseContainer()
        {
            _container = null;
        }
    }
}
