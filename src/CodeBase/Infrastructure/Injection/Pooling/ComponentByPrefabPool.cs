/*
 * Keeps one Zenject memory pool per prefab, so components of type TComponent are reused rather
 * than instantiated each time. Spawn looks up the prefab's SafeDestroyPool or adds one on first
 * use, takes an instance from it and reinitializes it if it supports that. Despawn returns the
 * instance to the pool keyed by the same prefab. Dispose clears every pool and drops them all.
 */
using System;
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.Injection.Pooling
{
    public class ComponentByPrefabPool<TComponent> : IDisposable
        where TComponent : Component
    {
        private readonly MemoryPoolSettings _settings;
        private readonly DiContainer _container;

        /// <summary>
        /// Keyed by prefab asset reference, so Spawn and Despawn must be given the same prefab
        /// object for an instance to go back to its pool.
        /// </summary>
        protected readonly Dictionary<GameObject, SafeDestroyPool<TComponent>> Pools = new();

        public ComponentByPrefabPool(DiContainer container, MemoryPoolSettings settings)
        {
            _settings = settings;
            _container = container;
        }

        /// <summary>
        /// Takes an instance through the plain Spawn, then moves it to worldPosition.
        /// </summary>
        public TComponent Spawn(GameObject prefab, Vector3 worldPosition) =>
            Spawn(prefab).With(x => x.transform.position = worldPosition);

        public TComponent Spawn(GameObject prefab)
        {
            if (Pools.TryGetValue(prefab, out var singleComponentPool) == false)
                singleComponentPool = AddPool(prefab);

            TComponent singleComponent = singleComponentPool.Spawn();

            // A reused instance can keep state from its last use. Components implementing
            // IReinitializable are reset on every spawn, including the first one.
            if (singleComponent is IReinitializable reinitializable)
                reinitializable.Reinitialize();

            return singleComponent;
        }

        protected SafeDestroyPool<TComponent> AddPool(GameObject prefab)
        {
            SafeDestroyPool<TComponent> pool = CreatePool(prefab);
            Pools.Add(prefab, pool);

            return pool;
        }

        public void Despawn(GameObject prefab, TComponent component)
        {
            // A component whose prefab never had a pool is destroyed outright instead of being
            // pooled.
            if (Pools.ContainsKey(prefab))
                Pools[prefab].Despawn(component);
            else
                UnityEngine.Object.Destroy(component.gameObject);
        }

        /// <summary>
        /// Each pool is built by the container with the shared settings and a factory bound to this
        /// prefab, passed as extra constructor arguments.
        /// </summary>
        protected SafeDestroyPool<TComponent> CreatePool(GameObject prefab) =>
            _container.Instantiate<SafeDestroyPool<TComponent>>(new object[]
                { _settings, new ComponentFromPrefabFactory<TComponent>(prefab, _container) });

        public void Dispose()
        {
            foreach (var pool in Pools.Values)
                pool.Clear();

            Pools.Clear();
        }
    }
}
