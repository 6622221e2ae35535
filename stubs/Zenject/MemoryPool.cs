// Working replacement of Zenject (written from the calls in src/): MemoryPoolSettings, MemoryPool and MonoMemoryPool.
using System.Collections.Generic;
using UnityEngine;

namespace Zenject
{
    public class MemoryPoolSettings
    {
        public static readonly MemoryPoolSettings Default = new MemoryPoolSettings(0, int.MaxValue);

        public int InitialSize;
        public int MaxSize;

        public MemoryPoolSettings(int initialSize, int maxSize)
        {
            InitialSize = initialSize;
            MaxSize = maxSize;
        }
    }

    // Items come from the injected IFactory; despawned items wait in the pool, at most MaxSize of them.
    public class MemoryPool<TValue>
    {
        private readonly Stack<TValue> _inactiveItems = new Stack<TValue>();
        private IFactory<TValue> _factory;
        private MemoryPoolSettings _settings;

        [Inject]
        private void Construct(IFactory<TValue> factory, [InjectOptional] MemoryPoolSettings settings)
        {
            _factory = factory;
            _settings = settings ?? MemoryPoolSettings.Default;
            for (int i = 0; i < _settings.InitialSize; i++)
            {
                _inactiveItems.Push(AllocNew());
            }
        }

        public TValue Spawn()
        {
            TValue item = _inactiveItems.Count > 0 ? _inactiveItems.Pop() : AllocNew();
            OnSpawned(item);
            return item;
        }

        public void Despawn(TValue item)
        {
            if (_inactiveItems.Contains(item))
            {
                throw new ZenjectException("Tried to return an item to pool " + GetType() + " twice");
            }
            OnDespawned(item);
            _inactiveItems.Push(item);
            while (_inactiveItems.Count > _settings.MaxSize)
            {
                OnDestroyed(_inactiveItems.Pop());
            }
        }

        // Destroys every item waiting in the pool.
        public void Clear()
        {
            while (_inactiveItems.Count > 0)
            {
                OnDestroyed(_inactiveItems.Pop());
            }
        }

        private TValue AllocNew()
        {
            TValue item = _factory.Create();
            OnCreated(item);
            return item;
        }

        protected virtual void OnCreated(TValue item)
        {
        }

        protected virtual void OnDestroyed(TValue item)
        {
        }

        protected virtual void OnSpawned(TValue item)
        {
        }

        protected virtual void OnDespawned(TValue item)
        {
        }
    }

    // Keeps pooled components' objects inactive while they wait, back under their first parent.
    public class MonoMemoryPool<TValue> : MemoryPool<TValue> where TValue : Component
    {
        private Transform _originalParent;

        protected override void OnCreated(TValue item)
        {
            item.gameObject.SetActive(false);
            _originalParent = item.transform.parent;
        }

        protected override void OnDestroyed(TValue item)
        {
            Object.Destroy(item.gameObject);
        }

        protected override void OnSpawned(TValue item)
        {
            item.gameObject.SetActive(true);
        }

        protected override void OnDespawned(TValue item)
        {
            item.gameObject.SetActive(false);
            if (item.transform.parent != _originalParent)
            {
                item.transform.SetParent(_originalParent, false);
            }
        }
    }
}
