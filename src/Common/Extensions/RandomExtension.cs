/*
 * Random picks over lists and Entitas groups. Uniform picks use a shared System.Random and remove
 * each chosen item from a working list, so nothing repeats. Weighted picks draw a point in [0,
 * total weight] with UnityEngine.Random and walk cumulative weights until reaching it, letting the
 * last item absorb the remainder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common.Random;
using Entitas;
using UnityEngine;

namespace Common.Extensions
{
  public static class RandomExtension
  {
    private static readonly System.Random Random = new System.Random();

    /// <summary>
    /// Copies the input first, so the caller's collection is left untouched.
    /// </summary>
    public static List<T> PickRandoms<T>(this IEnumerable<T> array, int count = 1) => 
      new List<T>(array).PickRandomFromCache(count);

    /// <summary>
    /// Removes every picked item from cache. count is capped at cache.Count, so asking for 5 of 3
    /// items yields all 3 in random order.
    /// </summary>
    public static void PickRandomNonAlloc<T>(this List<T> cache, List<T> result, int count = 1) 
    {      
      result.Clear();
      count = Math.Min(count, cache.Count);

      for (int i = 0; i < count; ++i)
      {
        int pick = Random.Next(cache.Count);
        result.Add(cache[pick]);
        cache.RemoveAt(pick);
      }
    }
    
    private static List<T> PickRandomFromCache<T>(this List<T> cache, int count = 1)
    {
      var result = new List<T>(count);
      cache.PickRandomNonAlloc(result, count);
      return result;
    }

    public static T PickRandomWithWeights<T, TWeight>(this List<TWeight> items) where T : class where TWeight : IWeightable<T>
    {
      if (items.Count == 0)
        return null;

      float weightSum = items.Sum(l => l.Weight);

      float remaining = UnityEngine.Random.Range(0, weightSum);
      float added = 0;

      // Weights 1, 2, 3 give a sum of 6; a draw of 2.5 passes 1, then reaches 3 at the second
      // item, which is returned.
      for (int i = 0; i < items.Count - 1; i++)
      {
        added += items[i].Weight;

        if (remaining <= added)
          return items[i].Item;
      }

      return items.Last().Item;
    }
    
    /// <summary>
    /// Lazy: nothing is drawn until the result is enumerated. Picks don't repeat, and except for
    /// the count == 1 shortcut, the caller's list gets reordered.
    /// </summary>
    public static IEnumerable<T> PickRandomsWithWeights<T, TWeight>(this List<TWeight> items, int count) where T : class where TWeight : IWeightable<T>
    {
      if (items.Count == 0)
        yield break;

      count = Math.Min(count, items.Count);
      
      if (count == 1)
      {
        yield return items.PickRandomWithWeights<T, TWeight>();
        yield break;
      }
      
      float weightSum = items.Sum(l => l.Weight);
      
      for (int given = 0; given < count; given++)
      {
        float remaining = UnityEngine.Random.Range(0, weightSum);
        float added = 0;
              
        // Slots after end hold items already given out; a pick is swapped into end and its weight
        // subtracted, so it can't be drawn again.
        int end = items.Count - given - 1;
        bool found = false;

        for (int i = 0; i < end; i++)
        {
          added += items[i].Weight;
          if (remaining <= added)
          {
            weightSum -= items[i].Weight;

            (items[i], items[end]) = (items[end], items[i]);
            found = true;

            yield return items[end].Item;
            break;
          }
        }

        if (found == false)
        {
          yield return items[end].Item;
          weightSum -= items[end].Weight;
        }
      }
    }

    public static T PickRandomWithWeights<T>(this List<T> items, Func<T, float> weight) where T : class 
    {
      if (items.Count == 0)
        return null;

      float weightSum = items.Sum(weight);

      float remaining = UnityEngine.Random.Range(0, weightSum);
      float added = 0;

      for (int i = 0; i < items.Count - 1; i++) 
      {
        added += weight(items[i]);
        
        if (remaining <= added)
          return items[i];
      }

      return items.Last();
    }

    public static TEntity GetRandomEntity<TEntity>(this IGroup<TEntity> group) where TEntity : class, IEntity
    {
      using (HashSet<TEntity>.Enumerator enumerator = group.GetEnumerator()) 
      {
        // An empty group gives index 0 with no elements to walk, so the call throws.
        int index = Random.Next(group.count);
        
        while (enumerator.MoveNext()) 
        {
          if (index == 0)
            return enumerator.Current;

          --index;
        }

        throw new ArgumentOutOfRangeException($"Random index {index} not found in group {group}");
      }
    }
  }
}
