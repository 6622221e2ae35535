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

        /// <summary>
        /// A random element other than the given one; default when there is none.
        /// </summary>
        public static T PickRandomExcept<T>(this IEnumerable<T> source, T except) =>
            source.Except(except).ToList().PickRandom();

        /// <summary>
        /// A random element among the first count ones of the list; default when count is 0.
        /// </summary>
        public static T PickRandomNonAlloc<T>(this List<T> list, int count) =>
            count == 0 ? default : list[Random.Range(0, count)];

        /// <summary>
        /// The element at the index, or the first one when the index is out of range.
        /// </summary>
        public static T ElementAtOrFirst<T>(this IList<T> list, int index) =>
            index >= 0 && index < list.Count ? list[index] : list[0];

        public static int IndexOf<T>(this T[] array, T item) =>
            Array.IndexOf(array, item);

        /// <summary>
        /// Every element but those equal to the item.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> source, T item) =>
            source.Where(x => !EqualityComparer<T>.Default.Equals(x, item));

        /// <summary>
        /// Every element the predicate rejects.
        /// </summary>
        public static IEnumerable<T> Except<T>(this IEnumerable<T> source, Func<T, bool> predicate) =>
            source.Where(x => !predicate(x));

        public static IEnumerable<T> NoNulls<T>(this IEnumerable<T> source) where T : UnityEngine.Object =>
            source.Where(x => x != null);

        public static bool AnyWith<T>(this IEnumerable<T> source, Func<T, bool> predicate) =>
            source.Any(predicate);

        public static bool ContainsAll<T>(this IEnumerable<T> source, IEnumerable<T> items) =>
            items.All(source.Contains);

        public static bool ContainsNoneOf(this string text, char[] characters) =>
            text.IndexOfAny(characters) == -1;

        /// <summary>
        /// Adds the range when there is one and returns the list.
        /// </summary>
        public static List<T> SafeAddRange<T>(this List<T> list, IEnumerable<T> range)
        {
            if (range != null)
                list.AddRange(range);
            return list;
        }

        /// <summary>
        /// Like Zip over three sequences: stops at the end of the shortest one.
        /// </summary>
        public static IEnumerable<TResult> ZipThree<T1, T2, T3, TResult>(this IEnumerable<T1> first,
            IEnumerable<T2> second, IEnumerable<T3> third, Func<T1, T2, T3, TResult> result)
        {
            using (IEnumerator<T1> e1 = first.GetEnumerator())
            using (IEnumerator<T2> e2 = second.GetEnumerator())
            using (IEnumerator<T3> e3 = third.GetEnumerator())
            {
                while (e1.MoveNext() && e2.MoveNext() && e3.MoveNext())
                    yield return result(e1.Current, e2.Current, e3.Current);
            }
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
