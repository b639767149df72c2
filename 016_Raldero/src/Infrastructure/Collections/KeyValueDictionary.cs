/*
 * Extends Dictionary so that reading a missing key returns a default instead of throwing. The
 * plain indexer forwards to a two-argument indexer that checks ContainsKey. Writes through either
 * indexer add the entry or overwrite it.
 */
using System.Collections.Generic;

namespace Raldero.Infrastructure.Collections
{
    public class KeyValueDictionary<TKey, TValue> : Dictionary<TKey, TValue> where TKey : notnull
    {
        public new TValue this[TKey Key]
        {
            get
            {
                // For int values, reading an absent key gives 0 and stores nothing.
                return this[Key, default(TValue)];
            }
            set
            {
                this[Key, default(TValue)] = value;
            }
        }

        public TValue this[TKey Key, TValue DefaultValue]
        {
            get
            {
                if (ContainsKey(Key))
                {
                    return base[Key];
                }

                return DefaultValue;
            }
            set
            {
                // DefaultValue plays no part when setting.
                base[Key] = value;
            }
        }

        /// <summary>
        /// A duplicate key replaces the old value instead of throwing as Dictionary.Add would.
        /// </summary>
        public void AddOrUpdate(TKey Key, TValue Value)
        {
            this[Key] = Value;
        }
		public void Set(TKey Key, TValue Value)
		{
			AddOrUpdate(Key, Value);
		}
		public TValue Get(TKey Key) { 
            return this[Key];
        }
    }
}
