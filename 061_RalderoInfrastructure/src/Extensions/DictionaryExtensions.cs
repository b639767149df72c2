using System.Collections.Generic;

namespace Raldero.Infrastructure.Extensions
{
    public static class DictionaryExtensions
    {
        /// <summary>
        /// Sets the value under the key, adding the key when it is not there yet.
        /// </summary>
        public static void AddOrUpdate<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
            => dictionary[key] = value;
    }
}
