/*
 * Dictionary whose indexer returns a default value instead of throwing for a missing key, and
 * whose setter adds or overwrites. The hiding indexer applies only when the object is accessed as
 * KeyValueDictionary; through a Dictionary reference the base indexer still throws.
 */
using System.Collections.Generic;

namespace Raldero.Infrastructure.Collections;
public class KeyValueDictionary<TKey,TValue>: Dictionary<TKey,TValue>
{
    public TValue this[TKey Key]
    {
        get
        {
            return this[Key, default(TValue)];
        }
        set
        {
            this[Key, default(TValue)] = value;
        }
    }

   /// <summary>
   /// The setter ignores DefaultValue and assigns through the base indexer, so an existing key is
   /// overwritten.
   /// </summary>
   public TValue this[TKey Key, TValue DefaultValue]
    {
        get
        {
            if (this.ContainsKey(Key))
                return base[Key];
            else
                return DefaultValue;
            
        }
        set
        {
           base[Key] = value;
        }
    }

    public void AddOrUpdate(TKey Key, TValue Value)
    {
        this[Key] = Value;
    }

    public void Set(TKey Key, TValue Value)
    {
        AddOrUpdate(Key, Value);
    }

    public TValue Get(TKey Key)
    {
        return this[Key];
    }
}
