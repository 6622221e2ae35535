/*
 * List helpers: add one item repeatedly, remove every occurrence of one reference, and append a
 * range that may be null.
 */
using System.Collections.Generic;

namespace CodeBase.Common.Extensions
{
    public static class ArrayExtensions
    {
        /// <summary>
        /// A count of zero or less adds nothing; for example, Add(x, 3) appends x three times.
        /// </summary>
        public static void Add<T>(this List<T> list, T item, int count)
        {
            for (var i = 0; i < count; i++)
            {
                list.Add(item);
            }
        }

        public static void RemoveAll<T>(this List<T> list, T item) where T : class
        {
            var count = list.Count;
            // Walks from the end so that RemoveAt never shifts an element that has not been
            // checked yet. Matching uses reference identity, not Equals.
            for (var i = count - 1; i >= 0; i--)
            {
                if (ReferenceEquals(list[i], item))
                {
                    list.RemoveAt(i);
                }
            }
        }

        public static void AddNullableRange<T>(this List<T> list, IEnumerable<T> range)
        {
            if (range == null)
            {
                return;
            }

            list.AddRange(range);
        }
    }
}
