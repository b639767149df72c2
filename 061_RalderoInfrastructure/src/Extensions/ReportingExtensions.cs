// For 061 (Raldero.Infrastructure, namespace Raldero.Infrastructure.Extensions): extension methods that
// 006 (Raldero.Reporting) and 053 call; written from their callers.
namespace Raldero.Infrastructure.Extensions
{
    public static class ReportingDictionaryStringExtensions
    {
        /// <summary>
        /// text + separator + value; the separator only when both parts are non-empty.
        /// </summary>
        public static string ConcatString(this string text, string value, string separator)
            => string.IsNullOrEmpty(text) ? value ?? string.Empty
             : string.IsNullOrEmpty(value) ? text
             : text + separator + value;

        /// <summary>
        /// Adds the entry unless the key is already there; true when it was added.
        /// </summary>
        public static bool AddIfNotExist<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
        {
            if (dictionary.ContainsKey(key)) return false;
            dictionary.Add(key, value);
            return true;
        }

        /// <summary>
        /// As above; the factory runs only when the key is new.
        /// </summary>
        public static bool AddIfNotExist<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
        {
            if (dictionary.ContainsKey(key)) return false;
            dictionary.Add(key, factory());
            return true;
        }

        /// <summary>
        /// The stored value for key, or value stored and returned.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, TValue value)
            => dictionary.TryGetValue(key, out var existing) ? existing : dictionary[key] = value;

        /// <summary>
        /// The stored value for key, or the factory's value stored and returned.
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> factory)
            => dictionary.TryGetValue(key, out var existing) ? existing : dictionary[key] = factory();
    }
}
