using System;
using System.Collections.Generic;
using System.Linq;
using Random = UnityEngine.Random;

namespace Assets.CodeBase.Common.Extensions
{
    public static class EnumerableExtensions
    {
        public static bool IsNullOrEmpty(this string value) =>
            string.IsNullOrEmpty(value);

        public static bool IsNullOrEmpty<T>(this IEnumerable<T> source) =>
            source == null || !source.Any();

        /// <summary>
        /// Default when empty.
        /// </summary>
        public static T PickRandom<T>(this IList<T> list) =>
            list.Count == 0 ? default : list[Random.Range(0, list.Count)];

        public static T PickRandom<T>(this IEnumerable<T> source) =>
            source.ToList().PickRandom();

        /// <summary>
        /// The element with the greatest key; the first one on ties, default when empty.
        /// </summary>
        public static T FindMax<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key) where TKey : IComparable<TKey> =>
            Find(source, key, 1);

        /// <summary>
        /// The element with the smallest key; the first one on ties, default when empty.
        /// </summary>
        public static T FindMin<T, TKey>(this IEnumerable<T> source, Func<T, TKey> key) where TKey : IComparable<TKey> =>
            Find(source, key, -1);

        /// <summary>
        /// Runs the action on every element at once and returns them as a list.
        /// </summary>
        public static List<T> ForEach<T>(this IEnumerable<T> source, Action<T> action)
        {
            List<T> list = source.ToList();
            foreach (T item in list)
                action(item);
            return list;
        }

        /// <summary>
        /// Shuffles the list in place and returns it.
        /// </summary>
        public static IList<T> Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = Random.Range(0, i + 1);
                (list[i], list[j]) = (list[j], list[i]);
            }

            return list;
        }

        public static GabbyDictionary<TKey, TValue> ToGabbyDictionary<T, TKey, TValue>(this IEnumerable<T> source,
            Func<T, TKey> key, Func<T, TValue> value) =>
            new GabbyDictionary<TKey, TValue>(source.ToDictionary(key, value));

        private static T Find<T, TKey>(IEnumerable<T> source, Func<T, TKey> key, int sign) where TKey : IComparable<TKey>
        {
            T found = default;
            TKey foundKey = default;
            bool any = false;

            foreach (T item in source)
            {
                TKey itemKey = key(item);
                if (!any || itemKey.CompareTo(foundKey) * sign > 0)
                {
                    found = item;
                    foundKey = itemKey;
                    any = true;
                }
            }

            return found;
        }
    }
}
