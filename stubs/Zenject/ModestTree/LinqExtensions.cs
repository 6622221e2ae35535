// Working replacement of Zenject's ModestTree helpers (written from the calls in src/): LINQ-style extensions.
using System.Collections.Generic;
using System.Linq;

namespace ModestTree
{
    public static class LinqExtensions
    {
        public static bool IsEmpty<T>(this IEnumerable<T> enumerable)
        {
            return !enumerable.Any();
        }

        public static int IndexOf<T>(this IList<T> list, T item)
        {
            return list.IndexOf(item);
        }
    }
}
