/*
 * Orders processors by descending Priority: Compare(100, 50) returns −50, which puts 100 first.
 */
using System.Collections.Generic;
using View.UI.Cursor.Processors;

namespace View.UI.Cursor
{
    public class CursorProcessorCompare : IComparer<ICursorProcessor>
    {
        public int Compare(ICursorProcessor a, ICursorProcessor b) =>
            b.Priority - a.Priority;
    }
}
