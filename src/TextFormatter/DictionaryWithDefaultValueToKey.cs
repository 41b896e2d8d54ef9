/*
 * Adds a reverse lookup to a dictionary, finding the key that holds a given value by scanning its
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TextFormatter
{
    public class DictionaryWithDefaultValueToKey<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public TKey GetByValue(TValue v)
        {
            try
            {
                // Linear scan in enumeration order, so with duplicate values the first matching
                // key wins.
                return this.First(kv => object.Equals(kv.Value, v)).Key;
            }
            catch
            {
                // Key not found for value.
                throw new Exceptions.ValueNotFoundInDictionaryException(v.ToString());
            }
        }
    }
}
