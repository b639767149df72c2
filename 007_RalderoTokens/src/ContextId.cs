/*
 * Pairs a ReferenceType with an untyped value, which ToString renders as "Type: Value".
 */
namespace Raldero.Tokens;

[Serializable]
public class ContextId
{
	public ContextId() { }

	public ContextId(ReferenceType Type, object Value)
	{
		this.Type = Type;
		this.Value = Value;
	}

	public ReferenceType Type { get; set; }
	public object Value { get; set; }

	public override string ToString()
	{
		return $"{Type}: {Value}";
	}
}
