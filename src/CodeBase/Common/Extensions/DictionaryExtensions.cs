/*
 * Helpers for stat dictionaries: add-or-insert counters for float and int values, per-key updates
 * to the Base and Mod parts of StatValue entries, safe reads with a fallback, and routines that
 * rebuild one dictionary from another. The increment helpers insert missing keys, and the safe
 * readers treat missing keys as 0 unless a default is given.
 */
using System.Collections.Generic;
using Data.Stats;

namespace CodeBase.Common.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Adds to an existing entry or creates it with the increment itself. For example, {a: 2}
        /// with Increment(a, 3) gives {a: 5}, while a missing b becomes {b: 1} with the default
        /// value.
        /// </summary>
        public static void Increment<T>(this Dictionary<T, float> dictionary, T key, float value = 1)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                dictionary[key] = val + value;
            } else {
                dictionary.Add(key, value);
            }
        }

        public static void Increment<T>(this Dictionary<T, int> dictionary, T key, int value = 1)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                dictionary[key] = val + value;
            } else {
                dictionary.Add(key, value);
            }
        }

        /// <summary>
        /// A missing key gets a StatValue built from 0 and the given value, so it starts with only
        /// the modifier.
        /// </summary>
        public static void IncrementMod<T>(this Dictionary<T, StatValue> dictionary, T key, float value)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                val.Mod += value;
            } else {
                dictionary.Add(key, new StatValue(0, value));
            }
        }

        /// <summary>
        /// Unlike the increments, this leaves an absent key absent instead of creating it.
        /// </summary>
        public static void MultiplyMod<T>(this Dictionary<T, StatValue> dictionary, T key, float value)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                val.Mod *= value;
            }
        }

        public static void IncrementBase<T>(this Dictionary<T, StatValue> dictionary, T key, float value)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                val.Base += value;
            } else {
                dictionary.Add(key, new StatValue(value));
            }
        }

        /// <summary>
        /// On a hit, the argument's Base and Mod are added to the stored entry. On a miss, the
        /// argument itself is stored under the key.
        /// </summary>
        public static void Increment<T>(this Dictionary<T, StatValue> dictionary, T key, StatValue value)
        {
            if (dictionary.TryGetValue(key, out var val))
            {
                val.Base += value.Base;
                val.Mod += value.Mod;
            } else {
                dictionary.Add(key, value);
            }
        }

        public static float SafeValue<T>(this Dictionary<T, float> dictionary, T stat, float @default = 0)
        {
            return dictionary.TryGetValue(stat, out var val)
                ? val
                : @default;
        }

        public static float SafeBase<T>(this Dictionary<T, StatValue> dictionary, T stat)
        {
            return dictionary.TryGetValue(stat, out var val)
                ? val.Base
                : 0;
        }

        public static float SafeEffective<T>(this Dictionary<T,StatValue> dictionary, T stat)
        {
            return dictionary.TryGetValue(stat, out var val)
                ? val.Effective
                : 0;
        }

        /// <summary>
        /// When both dictionaries hold StatValue, C# overload resolution picks the more specific
        /// overload below. That overload builds a new StatValue per entry; this one adds the
        /// source's values as they are.
        /// </summary>
        public static void CopyOf<T, V>(this Dictionary<T, V> dest, Dictionary<T, V> source)
        {
            // Clearing first makes dest an exact key-for-key copy; without it, any key already in
            // dest would make Add throw.
            dest.Clear();

            foreach (var pair in source)
            {
                dest.Add(pair.Key, pair.Value);
            }
        }

        public static void CopyOf<T>(this Dictionary<T, StatValue> dest, Dictionary<T, StatValue> source)
        {
            dest.Clear();

            foreach (var pair in source)
            {
                dest.Add(pair.Key, new StatValue(pair.Value));
            }
        }

        /// <summary>
        /// Keeps only each source entry's Base; every Mod is dropped.
        /// </summary>
        public static void CopyOfBase<T>(this Dictionary<T, float> dest, Dictionary<T, StatValue> source)
        {
            dest.Clear();

            foreach (var pair in source)
            {
                dest.Add(pair.Key, pair.Value.Base);
            }
        }

        /// <summary>
        /// Merges instead of replacing. Dest keys absent from source stay untouched, shared keys
        /// take the source Base but keep their own Mod, and new keys get a fresh StatValue built
        /// from the source entry. For example, dest {hp: base 5, mod 2} with source {hp: base 8}
        /// leaves hp at base 8, mod 2.
        /// </summary>
        public static void TransferBaseFrom<T>(this Dictionary<T, StatValue> dest, Dictionary<T, StatValue> source)
        {
            foreach (var pair in source)
            {
                if (dest.TryGetValue(pair.Key, out var destVal))
                {
                    destVal.Base = pair.Value.Base;
                } else {
                    dest.Add(pair.Key, new StatValue(pair.Value));
                }
            }
        }
    }
}
