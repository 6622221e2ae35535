// Stand-in for the Unity engine: Unity.Collections native containers backed by managed arrays.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Unity.Collections
{
    public enum Allocator
    {
        Invalid = 0,
        None = 1,
        Temp = 2,
        TempJob = 3,
        Persistent = 4
    }

    public enum NativeArrayOptions
    {
        UninitializedMemory = 0,
        ClearMemory = 1
    }

    public struct NativeArray<T> : IDisposable, IEnumerable<T> where T : struct
    {
        internal T[] Items;

        /// <summary>
        /// The allocator and options are ignored in this stub, so the array is always zero-filled,
        /// unlike Unity, where UninitializedMemory leaves the contents undefined.
        /// </summary>
        public NativeArray(int length, Allocator allocator, NativeArrayOptions options = NativeArrayOptions.ClearMemory)
        {
            Items = new T[length];
        }

        public NativeArray(T[] array, Allocator allocator)
        {
            Items = (T[])array.Clone();
        }

        public int Length => Items != null ? Items.Length : 0;

        public T this[int index]
        {
            get => Items[index];
            set => Items[index] = value;
        }

        public void Dispose() => Items = null;

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(Items ?? new T[0])).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public struct NativeSlice<T> : IEnumerable<T> where T : struct
    {
        private readonly T[] _items;

        public NativeSlice(NativeArray<T> array)
        {
            _items = array.Items ?? new T[0];
        }

        public int Length => _items != null ? _items.Length : 0;

        public T this[int index]
        {
            get => _items[index];
            set => _items[index] = value;
        }

        public IEnumerator<T> GetEnumerator() => ((IEnumerable<T>)(_items ?? new T[0])).GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }
}
