using System;
using System.Collections.Generic;

namespace Assets.CodeBase.Common.Extensions
{
    public static class ListExtensions
    {
        /// <summary>
        /// Removes in place every element that matches and returns how many were removed.
        /// </summary>
        public static int RemoveWhere<T>(this List<T> list, Predicate<T> match) =>
            list.RemoveAll(match);
    }
}
