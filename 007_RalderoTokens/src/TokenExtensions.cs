namespace Raldero.Tokens
{
    /// <summary>
    /// Small helpers that the tokenizer and tokens call as extension methods; written from their callers.
    /// </summary>
    internal static class TokenExtensions
    {
        /// <summary>
        /// True when text holds value (ordinal); false when either is null.
        /// </summary>
        public static bool ContainsString(this string text, string value)
            => text != null && value != null && text.Contains(value, StringComparison.Ordinal);

        /// <summary>
        /// Returns the cached value for key, or creates, stores and returns it (a null value is stored too).
        /// </summary>
        public static TValue GetOrAdd<TKey, TValue>(this IDictionary<TKey, TValue> dictionary, TKey key, Func<TValue> create)
        {
            lock (dictionary)
            {
                if (dictionary.TryGetValue(key, out var value))
                    return value;
                value = create();
                dictionary[key] = value;
                return value;
            }
        }
    }
}
