namespace Raldero.Infrastructure.Collections
{
    // Written from its callers (the theme colour maps of RichEditControl and SpreadsheetControl):
    // no part holds this type, the callers name this namespace.

    /// <summary>
    /// Dictionary that can also be read backwards: GetKey finds the key a value was stored under.
    /// </summary>
    public class PairDictionary<TKey, TValue> where TKey : notnull where TValue : notnull
    {
        private readonly Dictionary<TKey, TValue> forward = new();
        private readonly Dictionary<TValue, TKey> reverse = new();

        /// <summary>
        /// Returns the stored value, or stores and returns the one the factory makes.
        /// </summary>
        public TValue GetOrAdd(TKey key, Func<TKey, TValue> valueFactory)
        {
            if (forward.TryGetValue(key, out var value))
                return value;

            value = valueFactory(key);
            forward[key] = value;
            reverse[value] = key;
            return value;
        }

        public TKey GetKey(TValue value) => reverse[value];

        public void Clear()
        {
            forward.Clear();
            reverse.Clear();
        }
    }
}
