// Working replacement of Entitas (written from the calls in src/): components, entities and reference counting.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Entitas
{
    public interface IComponent
    {
    }

    public delegate void EntityComponentChanged(IEntity entity, int index, IComponent component);
    public delegate void EntityComponentReplaced(IEntity entity, int index, IComponent previousComponent, IComponent newComponent);
    public delegate void EntityEvent(IEntity entity);

    public class EntitasException : Exception
    {
        public EntitasException(string message, string hint)
            : base(hint != null ? message + "\n" + hint : message)
        {
        }
    }

    public class ContextInfo
    {
        public readonly string name;
        public readonly string[] componentNames;
        public readonly Type[] componentTypes;

        public ContextInfo(string name, string[] componentNames, Type[] componentTypes)
        {
            this.name = name;
            this.componentNames = componentNames;
            this.componentTypes = componentTypes;
        }
    }

    // Automatic entity reference counting.
    public interface IAERC
    {
        int retainCount { get; }
        void Retain(object owner);
        void Release(object owner);
    }

    // Keeps the owners, so one owner cannot retain twice or release what it does not hold.
    public sealed class SafeAERC : IAERC
    {
        readonly IEntity _entity;
        readonly HashSet<object> _owners = new HashSet<object>();

        public SafeAERC(IEntity entity)
        {
            _entity = entity;
        }

        public int retainCount { get { return _owners.Count; } }
        public HashSet<object> owners { get { return _owners; } }

        public void Retain(object owner)
        {
            if (!_owners.Add(owner))
            {
                throw new EntitasException("'" + owner + "' cannot retain " + _entity + "!", "Object is already an owner.");
            }
        }

        public void Release(object owner)
        {
            if (!_owners.Remove(owner))
            {
                throw new EntitasException("'" + owner + "' cannot release " + _entity + "!", "Object is not an owner.");
            }
        }
    }

    public interface IEntity : IAERC
    {
        event EntityComponentChanged OnComponentAdded;
        event EntityComponentChanged OnComponentRemoved;
        event EntityComponentReplaced OnComponentReplaced;
        event EntityEvent OnEntityReleased;
        event EntityEvent OnDestroyEntity;

        int totalComponents { get; }
        int creationIndex { get; }
        bool isEnabled { get; }
        Stack<IComponent>[] componentPools { get; }
        ContextInfo contextInfo { get; }
        IAERC aerc { get; }

        void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc);
        void Reactivate(int creationIndex);

        void AddComponent(int index, IComponent component);
        void RemoveComponent(int index);
        void ReplaceComponent(int index, IComponent component);
        IComponent GetComponent(int index);
        IComponent[] GetComponents();
        int[] GetComponentIndices();
        bool HasComponent(int index);
        bool HasComponents(int[] indices);
        bool HasAnyComponent(int[] indices);
        void RemoveAllComponents();
        Stack<IComponent> GetComponentPool(int index);
        IComponent CreateComponent(int index, Type type);

        void Destroy();
        void InternalDestroy();
        void RemoveAllOnEntityReleasedHandlers();
    }

    public class Entity : IEntity
    {
        public event EntityComponentChanged OnComponentAdded;
        public event EntityComponentChanged OnComponentRemoved;
        public event EntityComponentReplaced OnComponentReplaced;
        public event EntityEvent OnEntityReleased;
        public event EntityEvent OnDestroyEntity;

        int _creationIndex;
        int _totalComponents;
        bool _isEnabled;
        IComponent[] _components;
        Stack<IComponent>[] _componentPools;
        ContextInfo _contextInfo;
        IAERC _aerc;

        IComponent[] _componentsCache;
        int[] _componentIndicesCache;

        public int totalComponents { get { return _totalComponents; } }
        public int creationIndex { get { return _creationIndex; } }
        public bool isEnabled { get { return _isEnabled; } }
        public Stack<IComponent>[] componentPools { get { return _componentPools; } }
        public ContextInfo contextInfo { get { return _contextInfo; } }
        public IAERC aerc { get { return _aerc; } }
        public int retainCount { get { return _aerc.retainCount; } }

        public void Initialize(int creationIndex, int totalComponents, Stack<IComponent>[] componentPools, ContextInfo contextInfo, IAERC aerc)
        {
            _totalComponents = totalComponents;
            _components = new IComponent[totalComponents];
            _componentPools = componentPools;
            _contextInfo = contextInfo;
            _aerc = aerc;
            Reactivate(creationIndex);
        }

        public void Reactivate(int creationIndex)
        {
            _creationIndex = creationIndex;
            _isEnabled = true;
        }

        public void AddComponent(int index, IComponent component)
        {
            // These failures throw plain EntitasException here, where Entitas throws its own
            // subclasses, such as one for an entity that is not enabled and one for a component
            // that is already present.
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot add component '" + ComponentName(index) + "' to " + this + "!", "Entity is not enabled.");
            }
            if (HasComponent(index))
            {
                throw new EntitasException("Cannot add component '" + ComponentName(index) + "' to " + this + "!",
                    "You should check if an entity already has the component before adding it or use entity.Replace" + ComponentName(index) + "().");
            }

            _components[index] = component;
            _componentsCache = null;
            _componentIndicesCache = null;
            OnComponentAdded?.Invoke(this, index, component);
        }

        public void RemoveComponent(int index)
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot remove component '" + ComponentName(index) + "' from " + this + "!", "Entity is not enabled.");
            }
            if (!HasComponent(index))
            {
                throw new EntitasException("Cannot remove component '" + ComponentName(index) + "' from " + this + "!",
                    "You should check if an entity has the component before removing it.");
            }

            ReplaceComponentInternal(index, null);
        }

        public void ReplaceComponent(int index, IComponent component)
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot replace component '" + ComponentName(index) + "' on " + this + "!", "Entity is not enabled.");
            }

            if (HasComponent(index))
            {
                ReplaceComponentInternal(index, component);
            }
            else if (component != null)
            {
                AddComponent(index, component);
            }
        }

        void ReplaceComponentInternal(int index, IComponent replacement)
        {
            var previous = _components[index];
            if (replacement != previous)
            {
                _components[index] = replacement;
                _componentsCache = null;
                if (replacement != null)
                {
                    OnComponentReplaced?.Invoke(this, index, previous, replacement);
                }
                else
                {
                    _componentIndicesCache = null;
                    OnComponentRemoved?.Invoke(this, index, previous);
                }

                // The replaced or removed instance goes back to its pool for reuse.
                GetComponentPool(index).Push(previous);
            }
            else
            {
                OnComponentReplaced?.Invoke(this, index, previous, replacement);
            }
        }

        public IComponent GetComponent(int index)
        {
            if (!HasComponent(index))
            {
                throw new EntitasException("Cannot get component '" + ComponentName(index) + "' from " + this + "!",
                    "You should check if an entity has the component before getting it.");
            }

            return _components[index];
        }

        public IComponent[] GetComponents()
        {
            if (_componentsCache == null)
            {
                _componentsCache = _components.Where(c => c != null).ToArray();
            }

            return _componentsCache;
        }

        public int[] GetComponentIndices()
        {
            if (_componentIndicesCache == null)
            {
                var indices = new List<int>();
                for (int i = 0; i < _components.Length; i++)
                {
                    if (_components[i] != null)
                    {
                        indices.Add(i);
                    }
                }
                _componentIndicesCache = indices.ToArray();
            }

            return _componentIndicesCache;
        }

        public bool HasComponent(int index)
        {
            return _components[index] != null;
        }

        public bool HasComponents(int[] indices)
        {
            for (int i = 0; i < indices.Length; i++)
            {
                if (_components[indices[i]] == null)
                {
                    return false;
                }
            }

            return true;
        }

        public bool HasAnyComponent(int[] indices)
        {
            for (int i = 0; i < indices.Length; i++)
            {
                if (_components[indices[i]] != null)
                {
                    return true;
                }
            }

            return false;
        }

        public void RemoveAllComponents()
        {
            for (int i = 0; i < _components.Length; i++)
            {
                if (_components[i] != null)
                {
                    ReplaceComponentInternal(i, null);
                }
            }
        }

        public Stack<IComponent> GetComponentPool(int index)
        {
            var pool = _componentPools[index];
            if (pool == null)
            {
                pool = new Stack<IComponent>();
                _componentPools[index] = pool;
            }

            return pool;
        }

        // Reuses a pooled instance (with its old values) or makes a new one.
        public IComponent CreateComponent(int index, Type type)
        {
            var pool = GetComponentPool(index);
            return pool.Count > 0 ? pool.Pop() : (IComponent)Activator.CreateInstance(type);
        }

        public void Retain(object owner)
        {
            _aerc.Retain(owner);
        }

        public void Release(object owner)
        {
            _aerc.Release(owner);
            if (_aerc.retainCount == 0)
            {
                OnEntityReleased?.Invoke(this);
            }
        }

        // Asks the context to destroy this entity.
        public void Destroy()
        {
            if (!_isEnabled)
            {
                throw new EntitasException("Cannot destroy " + this + "!", "Entity is already destroyed.");
            }

            OnDestroyEntity?.Invoke(this);
        }

        // Called by the context: removes every component and drops the component listeners.
        public void InternalDestroy()
        {
            _isEnabled = false;
            RemoveAllComponents();
            OnComponentAdded = null;
            OnComponentReplaced = null;
            OnComponentRemoved = null;
            OnDestroyEntity = null;
        }

        public void RemoveAllOnEntityReleasedHandlers()
        {
            OnEntityReleased = null;
        }

        string ComponentName(int index)
        {
            return _contextInfo != null && index < _contextInfo.componentNames.Length ? _contextInfo.componentNames[index] : index.ToString();
        }

        public override string ToString()
        {
            var names = GetComponents().Select(c => c.GetType().Name);
            var prefix = _contextInfo != null ? _contextInfo.name : "Entity";
            return prefix + "_" + _creationIndex + "(" + string.Join(", ", names) + ")";
        }
    }

    public static class EntityExtension
    {
        // Adds (or, with replaceExisting, replaces) a copy of each component, or of those at indices, to target.
        public static void CopyTo(this IEntity entity, IEntity target, bool replaceExisting = false, params int[] indices)
        {
            int[] componentIndices = indices.Length == 0 ? entity.GetComponentIndices() : indices;
            foreach (int index in componentIndices)
            {
                IComponent component = entity.GetComponent(index);
                IComponent copy = target.CreateComponent(index, component.GetType());
                DesperateDevs.Utils.PublicMemberInfoExtension.CopyPublicMemberValues(component, copy);
                if (replaceExisting)
                    target.ReplaceComponent(index, copy);
                else
                    target.AddComponent(index, copy);
            }
        }
    }

    public class EntityEqualityComparer<TEntity> : IEqualityComparer<TEntity> where TEntity : class, IEntity
    {
        public static readonly IEqualityComparer<TEntity> comparer = new EntityEqualityComparer<TEntity>();

        public bool Equals(TEntity x, TEntity y)
        {
            return x == y;
        }

        public int GetHashCode(TEntity obj)
        {
            return obj.creationIndex;
        }
    }
}
