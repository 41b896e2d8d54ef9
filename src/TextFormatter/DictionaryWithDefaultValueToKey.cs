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
                var r = this.First(kv => object.Equals(kv.Value, v));
                return r.Key;
            }
            catch
            {
                // Key not found for value.
                throw new Exceptions.ValueNotFoundInDictionaryException(v.ToString());
            }
        }
    }
}
