// Working replacement of Entitas (written from the calls in src/): contexts that create, pool and destroy entities and keep groups up to date.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IContexts
    {
        IContext[] allContexts { get; }
    }

    public interface IContext
    {
        int totalComponents { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        int count { get; }

        void DestroyAllEntities();
        void AddEntityIndex(IEntityIndex entityIndex);
        IEntityIndex GetEntityIndex(string name);
        void ResetCreationIndex();
        void ClearComponentPool(int index);
        void ClearComponentPools();
        void Reset();
    }

    public interface IContext<TEntity> : IContext where TEntity : class, IEntity
    {
        TEntity CreateEntity();
        TEntity[] GetEntities();
        IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher);
    }

    /// <summary>
    /// Unlike the Entitas context, this one raises no OnEntityCreated, OnEntityWillBeDestroyed,
    /// OnEntityDestroyed or OnGroupCreated events, so outside code cannot observe entities being
    /// created or destroyed, or groups being created.
    /// </summary>
    public class Context<TEntity> : IContext<TEntity> where TEntity : class, IEntity
    {
        readonly int _totalComponents;
        readonly Stack<IComponent>[] _componentPools;
        readonly ContextInfo _contextInfo;
        readonly Func<IEntity, IAERC> _aercFactory;
        readonly Func<TEntity> _entityFactory;

        readonly HashSet<TEntity> _entities = new HashSet<TEntity>(EntityEqualityComparer<TEntity>.comparer);
        readonly Stack<TEntity> _reusableEntities = new Stack<TEntity>();
        readonly HashSet<TEntity> _retainedEntities = new HashSet<TEntity>(EntityEqualityComparer<TEntity>.comparer);
        readonly Dictionary<IMatcher<TEntity>, IGroup<TEntity>> _groups = new Dictionary<IMatcher<TEntity>, IGroup<TEntity>>();
        readonly List<IGroup<TEntity>>[] _groupsForIndex;
        readonly Stack<List<GroupChanged<TEntity>>> _groupChangedListPool = new Stack<List<GroupChanged<TEntity>>>();
        readonly Dictionary<string, IEntityIndex> _entityIndices = new Dictionary<string, IEntityIndex>();

        int _creationIndex;
        TEntity[] _entitiesCache;

        readonly EntityComponentChanged _cachedEntityChanged;
        readonly EntityComponentReplaced _cachedComponentReplaced;
        readonly EntityEvent _cachedEntityReleased;
        readonly EntityEvent _cachedDestroyEntity;

        public Context(int totalComponents, int startCreationIndex, ContextInfo contextInfo, Func<IEntity, IAERC> aercFactory, Func<TEntity> entityFactory)
        {
            _totalComponents = totalComponents;
            _creationIndex = startCreationIndex;
            // Entitas throws when contextInfo does not name exactly totalComponents components.
            // This stub makes no such check.
            _contextInfo = contextInfo ?? new ContextInfo("Unnamed Context", Enumerable.Range(0, totalComponents).Select(i => "Index " + i).ToArray(), new Type[totalComponents]);
            _aercFactory = aercFactory ?? (entity => new SafeAERC(entity));
            _entityFactory = entityFactory;
            _componentPools = new Stack<IComponent>[totalComponents];
            _groupsForIndex = new List<IGroup<TEntity>>[totalComponents];

            _cachedEntityChanged = UpdateGroupsComponentAddedOrRemoved;
            _cachedComponentReplaced = UpdateGroupsComponentReplaced;
            _cachedEntityReleased = OnEntityReleased;
            _cachedDestroyEntity = OnDestroyEntity;
        }

        public int totalComponents { get { return _totalComponents; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public int count { get { return _entities.Count; } }

        public TEntity CreateEntity()
        {
            TEntity entity;
            if (_reusableEntities.Count > 0)
            {
                entity = _reusableEntities.Pop();
                entity.Reactivate(_creationIndex++);
            }
            else
            {
                entity = _entityFactory();
                entity.Initialize(_creationIndex++, _totalComponents, _componentPools, _contextInfo, _aercFactory(entity));
            }

            _entities.Add(entity);
            entity.Retain(this);
            _entitiesCache = null;
            entity.OnComponentAdded += _cachedEntityChanged;
            entity.OnComponentRemoved += _cachedEntityChanged;
            entity.OnComponentReplaced += _cachedComponentReplaced;
            entity.OnEntityReleased += _cachedEntityReleased;
            entity.OnDestroyEntity += _cachedDestroyEntity;
            return entity;
        }

        public void DestroyAllEntities()
        {
            foreach (var entity in GetEntities())
            {
                entity.Destroy();
            }

            _entities.Clear();
            _entitiesCache = null;

            if (_retainedEntities.Count != 0)
            {
                // Errors in this stub are plain EntitasException, where Entitas throws named
                // subclasses of it. Catching EntitasException works with both, but a catch written
                // for one of those subclasses never matches here.
                throw new EntitasException("'" + this + "' detected retained entities although all entities got destroyed!",
                    "Did you release all entities? " + _retainedEntities.Count + " entities were not released: " + string.Join(", ", _retainedEntities));
            }
        }

        public TEntity[] GetEntities()
        {
            if (_entitiesCache == null)
            {
                _entitiesCache = _entities.ToArray();
            }

            return _entitiesCache;
        }

        // Returns the one group for this matcher, creating it (and filling it) on first use.
        public IGroup<TEntity> GetGroup(IMatcher<TEntity> matcher)
        {
            IGroup<TEntity> group;
            if (!_groups.TryGetValue(matcher, out group))
            {
                group = new Group<TEntity>(matcher);
                foreach (var entity in GetEntities())
                {
                    group.HandleEntitySilently(entity);
                }

                _groups.Add(matcher, group);

                foreach (var index in matcher.indices)
                {
                    if (_groupsForIndex[index] == null)
                    {
                        _groupsForIndex[index] = new List<IGroup<TEntity>>();
                    }
                    _groupsForIndex[index].Add(group);
                }
            }

            return group;
        }

        public void AddEntityIndex(IEntityIndex entityIndex)
        {
            if (_entityIndices.ContainsKey(entityIndex.name))
            {
                throw new EntitasException("Cannot add EntityIndex '" + entityIndex.name + "' to context '" + this + "'!",
                    "An EntityIndex with this name has already been added.");
            }

            _entityIndices.Add(entityIndex.name, entityIndex);
        }

        public IEntityIndex GetEntityIndex(string name)
        {
            IEntityIndex entityIndex;
            if (!_entityIndices.TryGetValue(name, out entityIndex))
            {
                throw new EntitasException("Cannot get EntityIndex '" + name + "' from context '" + this + "'!",
                    "No EntityIndex with this name has been added.");
            }

            return entityIndex;
        }

        public void ResetCreationIndex()
        {
            _creationIndex = 0;
        }

        public void ClearComponentPool(int index)
        {
            var pool = _componentPools[index];
            if (pool != null)
            {
                pool.Clear();
            }
        }

        public void ClearComponentPools()
        {
            for (int i = 0; i < _componentPools.Length; i++)
            {
                ClearComponentPool(i);
            }
        }

        public void Reset()
        {
            DestroyAllEntities();
            ResetCreationIndex();
        }

        public override string ToString()
        {
            return _contextInfo.name;
        }

        // Membership of every group watching this index is updated first, then their events fire.
        void UpdateGroupsComponentAddedOrRemoved(IEntity entity, int index, IComponent component)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }

            var tEntity = (TEntity)entity;
            var events = _groupChangedListPool.Count > 0 ? _groupChangedListPool.Pop() : new List<GroupChanged<TEntity>>();
            for (int i = 0; i < groups.Count; i++)
            {
                events.Add(groups[i].HandleEntity(tEntity));
            }

            for (int i = 0; i < events.Count; i++)
            {
                events[i]?.Invoke(groups[i], tEntity, index, component);
            }

            events.Clear();
            _groupChangedListPool.Push(events);
        }

        void UpdateGroupsComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent)
        {
            var groups = _groupsForIndex[index];
            if (groups == null)
            {
                return;
            }

            var tEntity = (TEntity)entity;
            for (int i = 0; i < groups.Count; i++)
            {
                groups[i].UpdateEntity(tEntity, index, previousComponent, newComponent);
            }
        }

        void OnEntityReleased(IEntity entity)
        {
            if (entity.isEnabled)
            {
                throw new EntitasException("Cannot release " + entity + "!", "Entity is not destroyed yet.");
            }

            var tEntity = (TEntity)entity;
            entity.RemoveAllOnEntityReleasedHandlers();
            _retainedEntities.Remove(tEntity);
            _reusableEntities.Push(tEntity);
        }

        void OnDestroyEntity(IEntity entity)
        {
            var tEntity = (TEntity)entity;
            if (!_entities.Remove(tEntity))
            {
                throw new EntitasException("'" + this + "' cannot destroy " + tEntity + "!", "This entity does not belong to this context.");
            }

            _entitiesCache = null;
            tEntity.InternalDestroy();

            if (tEntity.retainCount == 1)
            {
                // Only the context holds it: back to the pool straight away.
                tEntity.OnEntityReleased -= _cachedEntityReleased;
                _reusableEntities.Push(tEntity);
                tEntity.Release(this);
                tEntity.RemoveAllOnEntityReleasedHandlers();
            }
            else
            {
                _retainedEntities.Add(tEntity);
                tEntity.Release(this);
            }
        }
    }
}
