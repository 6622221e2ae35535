// Stand-in for Odin's Sirenix.Utilities: the extension methods src calls.
using System.Collections.Generic;

namespace Sirenix.Utilities
{
    public static class CollectionExtensions
    {
        public static bool IsNullOrEmpty<T>(this IList<T> list) => list == null || list.Count == 0;
    }

    public static class StringExtensions
    {
        public static bool IsNullOrWhitespace(this string text) => string.IsNullOrWhiteSpace(text);
    }
}
