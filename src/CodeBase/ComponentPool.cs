/*
 * Keeps a growable pool of copies of one component under a parent. An inactive GameObject marks a
 * free item, and items go back to the pool by being deactivated. Get scans round-robin from _index
 * for the next inactive copy and activates it. When every copy is active, it adds one more copy.
 */
using System.Collections.Generic;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace CodeBase
{
    public class ComponentPool<T> where T : Component
    {
        private readonly Transform _parent;
        private readonly T _initial;
        private readonly List<T> _cache;
        /// <summary>
        /// Marks where the next scan starts, so free items are handed out in turn and not always
        /// the first one.
        /// </summary>
        private int _index;

        public ComponentPool(Transform parent, T initial, int count = 10)
        {
            _initial = initial;
            _cache = new List<T>(count);
            _parent = parent;

            for (var i = 0; i < count; i++)
            {
                CreateAndAdd();
            }
        }

        private T CreateAndAdd()
        {
            var item = Injected.Instantiate(_initial, _parent);
            item.DeactivateGameObject();
            _cache.Add(item);
            return item;
        }

        public T Get()
        {
            for (var i = 0; i < _cache.Count; i++)
            {
                // For example, with 3 items and _index 2, the scan checks 2, then 0, then 1.
                var idx = (i + _index) % _cache.Count;
                if (!_cache[idx].gameObject.activeSelf)
                {
                    _index = (idx+ 1) % _cache.Count;
                    _cache[idx].ActivateGameObject();
                    return _cache[idx];
                }
            }

            // The new item is appended at the end, and the next scan starts again from the first
            // slot.
            _index = 0;
            var item = CreateAndAdd();
            item.ActivateGameObject();
            return item;
        }
    }
}
