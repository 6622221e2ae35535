/*
 * Dictionary whose indexer getter throws a KeyNotFoundException naming the missing key, so failed
 * lookups show which key was asked for.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.CodeBase.Common.Extensions
{
    public class GabbyDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public GabbyDictionary() {}

        public GabbyDictionary(IDictionary<TKey, TValue> dictionary) : base(dictionary) {}
        
        /// <summary>
        /// The indexer hides the base one rather than overriding it, so code holding this as a
        /// plain Dictionary gets the standard lookup.
        /// </summary>
        public new TValue this[TKey key]
        {
            get
            {
                if (!ContainsKey(key))
                    throw new KeyNotFoundException("Key \"" + key + "\" was not found in the dictionary");
                return base[key];
            }
            set => base[key] = value;
        }
    }
}
