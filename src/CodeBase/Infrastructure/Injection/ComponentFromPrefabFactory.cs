/*
 * Zenject factory that instantiates its one stored prefab through the DiContainer on each Create
 * call. It returns the new instance's component of type T, with injection applied.
 */
using UnityEngine;
using Zenject;

namespace CodeBase.Infrastructure.Injection
{
    public class ComponentFromPrefabFactory<T> : IFactory<T>
        where T : Component
    {
        private readonly DiContainer _container;
        private readonly GameObject _prefab;

        public ComponentFromPrefabFactory(GameObject prefab, DiContainer container)
        {
            _container = container;
            _prefab = prefab;
        }

        public T Create() =>
            _container.InstantiatePrefabForComponent<T>(_prefab);
    }
}
