/*
 * Keeps a two-level map from an outer string key to an inner dictionary of names to objects. The
 * inner dictionary is created with the first value for a key. Later values add or replace a name
 * in that existing inner dictionary.
 */
namespace Raldero.Infrastructure.Collections
{
    public class NestedStringDictionary : KeyValueDictionary<string, KeyValueDictionary<string, object>>
    {
        public NestedStringDictionary()
        {
            
        }
        public NestedStringDictionary(string key, KeyValueDictionary<string,object> Collection)
        {
            Add(key, Collection);
        }

		public NestedStringDictionary(string key, string FirstName, object FirstValue)
		{
			Add(key, GetCollectionWithFirstValue(FirstName, FirstValue));
		}

		/// <summary>
		/// This method and AddOrUpdateValue call each other only when the other's check would take
		/// the opposite branch, so they never loop. Example: Add("a","x",1) then Add("a","x",2)
		/// leaves a→{x:2}.
		/// </summary>
		public void Add(string key, string Name, object Value)
		{
            if (!ContainsKey(key))
            {
                // This resolves to the inherited two-argument Add, which throws on a duplicate
                // key, and the ContainsKey check above keeps that case away.
                Add(key, GetCollectionWithFirstValue(Name, Value));
            }
            else
            {
                AddOrUpdateValue(key, Name, Value);
            }
		}

		private KeyValueDictionary<string, object> GetCollectionWithFirstValue(string Name, object Value)
		{
			KeyValueDictionary<string, object> Collection = new KeyValueDictionary<string, object>();
			Collection.Add(Name, Value);
			return Collection;
		}

		public void AddOrUpdateValue(string Key, string Name, object Value)
        {
            if (!ContainsKey(Key))
            {
                Add(Key, Name, Value);
            }
            else
            {
                // The key is present here, so the indexer returns the stored inner dictionary, not
                // a null default.
                this[Key].AddOrUpdate(Name, Value);
            }
        }
    }
}
