/*
 * Picks random floats from a range while skipping excluded sub-ranges called holes. AddHole keeps
 * the hole list ordered by position, widening or merging existing holes where the new one meets
 * them. RandomInRange measures the range's length outside the holes, draws a uniform offset within
 * that length, then walks the holes to map the offset back to a real position. ClearHoles empties
 * the list for reuse.
 */
using System.Collections.Generic;
using UnityEngine;

namespace CodeBase.Common.Random
{
    public class RangeWithHole
    {
        private struct Hole
        {
            public readonly float End;
            public readonly float Start;

            public Hole(float start, float end)
            {
                End = end;
                Start = start;
            }
        }

        private readonly List<Hole> _holes = new List<Hole>();

        public float RandomInRange(float start, float end)
        {
            var lenght = RangeExcludeHoles(start, end);
            // Random.Range with float bounds can return either bound. For example, a hole [2,3] in
            // range 0..5 gives a length of 4, and a draw of 2.5 maps to 3.5 in EndOfRange.
            var value = UnityEngine.Random.Range(0, lenght);
            return EndOfRange(start, value);
        }

        /// <summary>
        /// Skips holes that end before the cursor. For a hole ahead, it returns if the remaining
        /// offset fits in the gap before that hole; otherwise it spends the gap and moves the
        /// cursor to the hole's end. A hole that contains the cursor only moves it. The range end
        /// is never read, so the offset must not exceed the length from RangeExcludeHoles.
        /// </summary>
        private float EndOfRange(float start, float lenght)
        {
            foreach (var hole in _holes)
            {
                if (hole.End < start)
                    continue;

                if (hole.Start > start)
                {
                    if (start + lenght <= hole.Start)
                    {
                        return start + lenght;
                    }

                    lenght -= hole.Start - start;
                }

                start = hole.End;
            }

            return start + lenght;
        }

        private float RangeExcludeHoles(float start, float end)
        {
            var lastValue = start;
            var lenght = 0f;

            // Stops once the cursor reaches end. Each gap before a hole is clipped at end, and the
            // tail after the last hole is added after the loop.
            for (var i = 0; i < _holes.Count && lastValue < end; i++)
            {
                if (_holes[i].End < lastValue)
                    continue;

                if (_holes[i].Start > lastValue)
                {
                    lenght += Mathf.Min(_holes[i].Start, end) - lastValue;
                }

                lastValue = Mathf.Min(_holes[i].End, end);
            }

            lenght += end - lastValue;
            return lenght;
        }

        public void AddHole(float start, float end)
        {
            // Each index is the first hole that ends at or after the point, or -1 when every hole
            // ends before it.
            var firstAfterStart = IndexAfterPoint(_holes, start);
            var firstAfterEnd = IndexAfterPoint(_holes, end);

            if (firstAfterStart == -1)
            {
                _holes.Add(new Hole(start, end));
                return;
            }

            if (firstAfterEnd == -1)
            {
                _holes[firstAfterStart] = new Hole(Mathf.Min(start, _holes[firstAfterStart].Start), end);
                return;
            }

            // Both points fall before or inside the same hole. If end stops short of that hole,
            // the new hole is inserted in the gap; otherwise that hole's start is extended.
            if (firstAfterStart == firstAfterEnd)
            {
                if (end < _holes[firstAfterStart].Start)
                {
                    _holes.Insert(firstAfterStart, new Hole(start, end));
                    return;
                }

                _holes[firstAfterEnd] = new Hole(Mathf.Min(start, _holes[firstAfterEnd].Start), _holes[firstAfterEnd].End);
                return;
            }

            // The new hole spans several holes. For example, with holes [1,2],[4,5],[7,8],
            // AddHole(1.5, 6) gets indices 0 and 2; since 6 < 7, the first hole becomes [1,6] and
            // [4,5] is removed. AddHole(4.5, 7.5) reaches into [7,8] instead, so [4,5] becomes
            // [4,8] and [7,8] is removed.
            if (end < _holes[firstAfterEnd].Start)
            {
                _holes[firstAfterStart] = new Hole(Mathf.Min(start, _holes[firstAfterStart].Start), end);
                _holes.RemoveRange(firstAfterStart + 1, firstAfterEnd - firstAfterStart - 1);
                return;
            }

            _holes[firstAfterStart] = new Hole(Mathf.Min(start, _holes[firstAfterStart].Start), _holes[firstAfterEnd].End);
            _holes.RemoveRange(firstAfterStart + 1, firstAfterEnd - firstAfterStart);
        }

        public void ClearHoles()
        {
            _holes.Clear();
        }

        private int IndexAfterPoint(List<Hole> ranges, float point)
        {
            for (var i = 0; i < ranges.Count; i++)
            {
                if (ranges[i].End >= point)
                    return i;
            }

            return -1;
        }
    }
}
