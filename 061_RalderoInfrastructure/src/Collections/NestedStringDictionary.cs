/*
 * Two-level string dictionary: each outer key maps to an inner name/value dictionary. Add and
 * AddOrUpdateValue call each other: a missing outer key gets a new inner dictionary seeded with
 * the pair, and an existing one has the name added or overwritten. Each checks ContainsKey the
 * opposite way, so the pair of calls ends after one hop.
 */
using Raldero.Infrastructure.Collections;

namespace Raldero.Infrastructure.Collections;

public class NestedStringDictionary : KeyValueDictionary<string, KeyValueDictionary<string, object>>
{
    public NestedStringDictionary() : base() { }
    public NestedStringDictionary(string key, KeyValueDictionary<string, object> Collection)
        :base()
    {       
        // Dictionary.Add, which throws on a duplicate key; the dictionary is still empty here.
        this.Add(key, Collection);
    }

    public NestedStringDictionary(string key, string FirstName, object FirstValue)
        :base()
    {
        this.Add(key, GetCollectionWithFirstValue(FirstName, FirstValue));
    }

    public void Add(string key,string Name, object Value)
    {
       
        if (!this.ContainsKey(key))
        {
            this.Add(key, GetCollectionWithFirstValue(Name, Value));
        }
        else
            AddOrUpdateValue(key, Name, Value);
    }

    private KeyValueDictionary<string, object> GetCollectionWithFirstValue(string Name, object Value)
    {
        var ret = new KeyValueDictionary<string, object>();
        ret.Add(Name, Value);
        return ret;
    }

    public void AddOrUpdateValue(string Key, string Name,object Value)
    {
        if (!this.ContainsKey(Key))
            this.Add(Key, Name, Value);
        else
        {
            // Reaches the inner dictionary through the non-throwing indexer; the key was checked
            // just above.
            this[Key].AddOrUpdate(Name, Value);
        }
    }
}
