/*
 * Builds pooled instances from prefabs. Every InitFromPrefab variant instantiates through Injected
 * and moves the copy to local position (9999, 9999, 1). Create makes a named holder GameObject,
 * optionally under poolParent, and returns an ObjectPool whose generator instantiates under the
 * holder. The pool's Parent is also that holder, so Put returns items there. CreateForUI also adds
 * a Canvas to the holder.
 */
using System;
using Assets.CodeBase.Common.Extensions;
using Assets.CodeBase.Infrastructure;
using UnityEngine;

namespace Assets.CodeBase.Common
{
  public static class PoolFactory
  {
    /// <summary>
    /// The result is read from the root object with GetComponent, so a component on a child is not
    /// found.
    /// </summary>
    public static T InitFromPrefab<T>(GameObject prefab)
    {
      var go = Injected.Instantiate(prefab);
      go.transform.localPosition = new Vector3(9999f, 9999f, 1f);
      return go.GetComponent<T>();
    }

    public static T InitFromPrefab<T>(GameObject prefab, Transform parent)
    {
      var go = Injected.Instantiate(prefab, parent);
      go.transform.localPosition = new Vector3(9999f, 9999f, 1f);
      return go.GetComponent<T>();
    }

    public static T InitFromPrefab<T>(T prefab, Transform parent) where T : Component
    {
      var go = Injected.Instantiate(prefab, parent);
      go.transform.localPosition = new Vector3(9999f, 9999f, 1f);
      return go;
    }

    public static GameObject InitFromPrefab(GameObject prefab, Transform parent)
    {
      var go = Injected.Instantiate(prefab, parent);
      go.transform.localPosition = new Vector3(9999f, 9999f, 1f);
      return go;
    }

    public static T InitFromRandomPrefab<T>(T[] prefabs, Transform parent) where T : Component
    {
      // PickRandom chooses which prefab in the array is instantiated.
      var go = Injected.Instantiate(prefabs.PickRandom(), parent);
      go.transform.localPosition = new Vector3(9999f, 9999f, 1f);
      return go;
    }

    public static ObjectPool<T> Create<T>(
      string name,
      GameObject prefab,
      int initialSize = 1,
      Transform poolParent = null)
    {
      var poolGo = new GameObject(name);
      if (poolParent != null)
        poolGo.transform.SetParent(poolParent);

      return new ObjectPool<T>(
        () => InitFromPrefab<T>(prefab, poolGo.transform), initialSize,
        poolGo.transform);
    }

    /// <summary>
    /// onCreated runs once for each newly generated instance. That covers the initialSize
    /// pre-created ones and any made later when the pool is empty, but not reuses.
    /// </summary>
    public static ObjectPool<T> Create<T>(
      string name,
      GameObject prefab,
      Action<T> onCreated,
      int initialSize = 1,
      Transform poolParent = null)
    {
      var poolGo = new GameObject(name);
      if (poolParent != null)
        poolGo.transform.SetParent(poolParent);

      return new ObjectPool<T>(
        () =>
        {
          var item = InitFromPrefab<T>(prefab, poolGo.transform);
          onCreated(item);
          return item;

        }, initialSize,
        poolGo.transform);
    }

    public static ObjectPool<T> CreateForUI<T>(
      string name,
      GameObject prefab,
      int initialSize = 1,
      Transform poolParent = null)
    {
      var pool = Create<T>(name, prefab, initialSize, poolParent);
      // pool.Parent is the holder created by Create, so the Canvas sits above every pooled item
      // while it is in the pool.
      pool.Parent.gameObject.AddComponent<Canvas>();
      return pool;
    }
  }
}
