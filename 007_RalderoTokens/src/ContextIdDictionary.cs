/*
 * Stores ContextId entries in a list and looks them up by ReferenceType like a dictionary,
 * scanning the whole list each time. Lookups use Single, so they need at most one entry per type;
 * AddOrUpdate keeps this, but Add and the List methods do not check.
 */
namespace Raldero.Tokens;

[Serializable]
public class ContextIdDictionary : List<ContextId>
{
	public object this[long i]
	{
		get { return base[(int)i]; }
		set { base[(int)i] = (ContextId)value; }
	}

	public object this[ReferenceType Type]
	{
		get { return GetValue(Type); }
		set { AddOrUpdate(Type, value); }
	}

	public int? GetIntValue(ReferenceType Type)
	{
		// The cast unboxes, so the stored value must be a boxed int; a boxed long here throws
		// InvalidCastException.
		return this.Any(x => x.Type == Type) ? (int?)this.Single(x => x.Type == Type).Value : null;
	}

	public long? GetLongValue(ReferenceType Type)
	{
		return this.Any(x => x.Type == Type) ? (long?)this.Single(x => x.Type == Type).Value : null;
	}

	public string? GetStringValue(ReferenceType Type)
	{
		return this.Any(x => x.Type == Type) ? (string?)this.Single(x => x.Type == Type).Value : null;
	}

	public Guid GetGuidValue(ReferenceType Type)
	{
		// A missing type yields Guid.Empty rather than null.
		return this.Any(x => x.Type == Type) ? (Guid)this.Single(x => x.Type == Type).Value : Guid.Empty;
	}

	public bool TryGetValue(ReferenceType Type, out object value)
	{
		value = GetValue(Type);
		return this.Any(x => x.Type == Type);
	}

	public object GetValue(ReferenceType Type)
	{
		return this.Any(x => x.Type == Type) ? this.Single(x => x.Type == Type).Value : null;
	}

	public void Add(ReferenceType Type, object value)
	{
		// Null values are dropped, so AddOrUpdate with null adds nothing for a new type but stores
		// the null for an existing one.
		if (value == null)
			return;
		base.Add(new ContextId(Type, value));
	}

	public void AddOrUpdate(ReferenceType ReferenceType, object Value)
	{
		if (Contains(ReferenceType))
		{
			var c = this.Single(x => x.Type == ReferenceType);
			c.Value = Value;
		}
		else
		{
			Add(ReferenceType, Value);
		}
	}

	public bool Contains(ReferenceType Type)
	{
		return this.Any(x => x.Type == Type);
	}

	public bool ContainsKey(ReferenceType Type)
	{
		return Contains(Type);
	}

	public bool ContainsId(ContextId Id)
	{
		return this.Any(x => x.Type == Id.Type && Equals(x.Value, Id.Value));
	}
}
