using System;

namespace View.Controllers.HoldingSkills {
    /// <summary>
    /// Fixed-size buffer of the last items put. When full, a new item replaces the oldest one if
    /// overwrite is set; otherwise Put throws.
    /// </summary>
    public class RingBuffer<T> {
        private readonly T[] _items;
        private readonly bool _overwrite;
        private int _oldest;

        public int Count { get; private set; }

        public RingBuffer(int capacity, bool overwrite) {
            _items = new T[capacity];
            _overwrite = overwrite;
        }

        public void Put(T item) {
            if (Count < _items.Length) {
                _items[(_oldest + Count) % _items.Length] = item;
                Count++;
                return;
            }

            if (!_overwrite)
                throw new InvalidOperationException("RingBuffer is full");

            _items[_oldest] = item;
            _oldest = (_oldest + 1) % _items.Length;
        }

        public T PeekOldest() {
            if (Count == 0)
                throw new InvalidOperationException("RingBuffer is empty");

            return _items[_oldest];
        }

        public void Clear() {
            Array.Clear(_items, 0, _items.Length);
            _oldest = 0;
            Count = 0;
        }
    }
}
