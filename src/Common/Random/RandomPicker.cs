/*
 * Hands out list elements in random order without repeats until every index has been used, then
 * refills. Next pops indices from a stack. The stack is rebuilt when it is empty or when the list
 * count changed since the last fill.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.CodeBase.Common.Extensions;
using UnityEngine;

namespace Common.Random
{
    public class RandomPicker<T>
    {
        private readonly IList<T> _list;
        private int _size;

        public int ElementCount => _list.Count;
        
        private readonly Stack<int> _randomIndexCache = new Stack<int>();
        private int _lastIndex = -1;

        public RandomPicker(IList<T> list) =>
            _list = list;

        /// <summary>
        /// This overload copies the sequence, while the IList overload keeps the caller's list,
        /// whose later changes trigger a refill.
        /// </summary>
        public RandomPicker(IEnumerable<T> collection)
            => _list = collection.ToList();

        public T Next()
        {
            if (_list.IsNullOrEmpty())
                return default;

            // A changed count means cached indices may be out of range. For example, if the list
            // shrinks from 5 to 3, a cached index of 4 would fail, so the stack is rebuilt.
            if (_randomIndexCache.Count == 0 || _list.Count != _size)
                FillRandomIndices();

            var nextIndex = _randomIndexCache.Pop();
            _lastIndex = nextIndex;

            return _list[nextIndex];
        }

        private void FillRandomIndices()
        {
            _randomIndexCache.Clear();

            var set = new HashSet<int>();

            // The first value added is drawn to differ from the last returned index, which needs
            // at least two elements to be possible.
            if(_lastIndex >= 0 && _list.Count > 1)
            {
                int generatedValue;

                do
                {
                    generatedValue = UnityEngine.Random.Range(0, _list.Count);
                }
                while (generatedValue == _lastIndex);

                set.Add(generatedValue);
            }

            // Draws repeat until the set holds every index from 0 to Count-1; a duplicate draw
            // ends the inner loop and the outer check continues.
            while (set.Count < _list.Count)
                while (set.Add(UnityEngine.Random.Range(0, _list.Count)))
                {
                }

            // Reversing before pushing makes the stack pop values in the set's enumeration order.
            foreach (var value in set.Reverse())
                _randomIndexCache.Push(value);

            _size = _list.Count;
        }
    }
}
