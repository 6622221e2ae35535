// Working replacement of Entitas (written from the calls in src/): entity indices that look entities up by a component value.
using System;
using System.Collections.Generic;

namespace Entitas
{
    /// <summary>
    /// An index subscribes to its group's added and removed events when it is built, then files the
    /// entities already in the group, and holds each filed entity retained once until it is removed
    /// or Deactivate releases them all.
    /// </summary>
    public interface IEntityIndex
    {
        string name { get; }
        void Activate();
        void Deactivate();
    }

    // Follows a group: keys are added and removed as the group gains, loses or replaces entities.
    public abstract class AbstractEntityIndex<TEntity, TKey> : IEntityIndex where TEntity : class, IEntity
    {
        readonly string _name;
        readonly IGroup<TEntity> _group;
        readonly Func<TEntity, IComponent, TKey> _getKey;

        protected AbstractEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
        {
            _name = name;
            _group = group;
            _getKey = getKey;
        }

        public string name { get { return _name; } }

        public void Activate()
        {
            _group.OnEntityAdded += OnEntityAdded;
            _group.OnEntityRemoved += OnEntityRemoved;
        }

        public void Deactivate()
        {
            _group.OnEntityAdded -= OnEntityAdded;
            _group.OnEntityRemoved -= OnEntityRemoved;
            Clear();
        }

        protected abstract void AddEntity(TKey key, TEntity entity);
        protected abstract void RemoveEntity(TKey key, TEntity entity);
        protected abstract void Clear();

        // The index holds one reference per entity, however many keys it is filed under
        // (a key read from the entity rather than the component can leave it under a stale key).
        protected void RetainOnce(TEntity entity)
        {
            var safeAerc = entity.aerc as SafeAERC;
            if (safeAerc == null || !safeAerc.owners.Contains(this))
            {
                entity.Retain(this);
            }
        }

        protected void ReleaseIfOwner(TEntity entity)
        {
            var safeAerc = entity.aerc as SafeAERC;
            if (safeAerc == null || safeAerc.owners.Contains(this))
            {
                entity.Release(this);
            }
        }

        // Indexes the entities already in the group (the key reads the component the group is made of).
        protected void IndexEntities()
        {
            var indices = _group.matcher.indices;
            foreach (var entity in _group)
            {
                var component = indices.Length == 1 ? entity.GetComponent(indices[0]) : null;
                AddEntity(_getKey(entity, component), entity);
            }
        }

        void OnEntityAdded(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            AddEntity(_getKey(entity, component), entity);
        }

        void OnEntityRemoved(IGroup<TEntity> group, TEntity entity, int index, IComponent component)
        {
            RemoveEntity(_getKey(entity, component), entity);
        }

        public override string ToString()
        {
            return _name;
        }
    }

    public class EntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity
    {
        readonly Dictionary<TKey, HashSet<TEntity>> _index = new Dictionary<TKey, HashSet<TEntity>>();

        public EntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey)
        {
            Activate();
            IndexEntities();
        }

        // The live set for the key; empty (never null) when nothing has it.
        public HashSet<TEntity> GetEntities(TKey key)
        {
            HashSet<TEntity> entities;
            if (!_index.TryGetValue(key, out entities))
            {
                entities = new HashSet<TEntity>(EntityEqualityComparer<TEntity>.comparer);
                _index.Add(key, entities);
            }

            return entities;
        }

        protected override void AddEntity(TKey key, TEntity entity)
        {
            GetEntities(key).Add(entity);
            RetainOnce(entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity)
        {
            GetEntities(key).Remove(entity);
            ReleaseIfOwner(entity);
        }

        protected override void Clear()
        {
            foreach (var entities in _index.Values)
            {
                foreach (var entity in entities)
                {
                    ReleaseIfOwner(entity);
                }
            }

            _index.Clear();
        }
    }

    public class PrimaryEntityIndex<TEntity, TKey> : AbstractEntityIndex<TEntity, TKey> where TEntity : class, IEntity
    {
        readonly Dictionary<TKey, TEntity> _index = new Dictionary<TKey, TEntity>();

        public PrimaryEntityIndex(string name, IGroup<TEntity> group, Func<TEntity, IComponent, TKey> getKey)
            : base(name, group, getKey)
        {
            Activate();
            IndexEntities();
        }

        // The entity with this key, or null.
        public TEntity GetEntity(TKey key)
        {
            TEntity entity;
            _index.TryGetValue(key, out entity);
            return entity;
        }

        protected override void AddEntity(TKey key, TEntity entity)
        {
            if (_index.ContainsKey(key))
            {
                // A duplicate key throws a plain EntitasException in this stub, whereas Entitas
                // throws its EntityIndexException subclass, so code that catches only that type
                // will not catch this.
                throw new EntitasException("Entity for key '" + key + "' already exists!", "Only one entity for a primary key is allowed.");
            }

            _index.Add(key, entity);
            RetainOnce(entity);
        }

        protected override void RemoveEntity(TKey key, TEntity entity)
        {
            TEntity existing;
            if (_index.TryGetValue(key, out existing) && existing == entity)
            {
                // Here the key is dropped only while it still maps to this entity, whereas Entitas
                // removes the key whatever entity it maps to.
                _index.Remove(key);
            }
            ReleaseIfOwner(entity);
        }

        protected override void Clear()
        {
            foreach (var entity in _index.Values)
            {
                ReleaseIfOwner(entity);
            }

            _index.Clear();
        }
    }
}
