/*
 * Generic pool that keeps spare instances on a stack. Get pops one, or creates one through the
 * generator, and activates it. Put deactivates the item, moves MonoBehaviours back under Parent
 * and calls onPut. Activation only applies when T is a GameObject or Component; other types pass
 * through untouched. Cleanup destroys the stacked Unity objects; items currently handed out are
 * not tracked.
 */
using System;
using System.Collections.Generic;
using Common.Extensions;
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public class ObjectPool<T>
  {
    private readonly Stack<T> _objects;
    private readonly Func<T> _objectGenerator;
    private readonly Action<T> _onPut;
    public Transform Parent;

    public ObjectPool(Func<T> objectGenerator, Transform parent, Action<T> onPut = null)
    {
      if (objectGenerator == null)
        throw new ArgumentNullException(nameof(objectGenerator));

      _objects = new Stack<T>();
      _objectGenerator = objectGenerator;
      _onPut = onPut;
      Parent = parent;
    }

    /// <summary>
    /// Pre-creates initialSize instances and stores them inactive.
    /// </summary>
    public ObjectPool(Func<T> objectGenerator, int initialSize, Transform parent, Action<T> onPut = null) : this(objectGenerator, parent, onPut)
    {
      for (int i = 0; i < initialSize; i++)
      {
        var o = _objectGenerator();
        SetActive(o, false);
        _objects.Push(o);
      }
    }

    public virtual T Get()
    {
      T item;

      if (_objects.Count == 0)
      {
        item = _objectGenerator();
      }
      else
      {
        item = _objects.Pop();
      }

      SetActive(item, true);
      return item;
    }

    public void Put(T item)
    {
      // The Contains check keeps an item from being stacked twice, which would let two Get calls
      // return the same instance; it scans the whole stack.
      if (_objects.Contains(item) == false)
        _objects.Push(item);

      // Only MonoBehaviour items are reparented; a plain GameObject or another Component keeps its
      // current parent.
      var behaviour = item as MonoBehaviour;
      if (behaviour != null && behaviour.transform.parent != Parent)
        behaviour.transform.SetParent(Parent);

      SetActive(item, false);
      _onPut?.Invoke(item);
    }

    public void Cleanup()
    {
      foreach (var item in _objects)
      {
        // Skips items that IsDestroyedOrNull reports as already gone, then destroys the rest.
        if (item is UnityEngine.Object o && o.IsDestroyedOrNull() == false)
          UnityEngine.Object.Destroy(o);
      }

      _objects.Clear();
    }

    private void SetActive(T obj, bool active)
    {
      if (obj is GameObject)
      {
        (obj as GameObject).SetActive(active);
        return;
      }

      if (obj is Component)
      {
        (obj as Component).gameObject.SetActive(active);
      }
    }
  }
}
