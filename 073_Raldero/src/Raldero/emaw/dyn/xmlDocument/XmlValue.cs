/*
 * A leaf of the document model holding text in ValueString. The typed getters parse that text with
 * the current culture and return null when parsing fails, and the typed setters store the value's
 * ToString. It has no children: Keys is empty, the indexer read returns XmlEmpty, and the indexer
 * write throws. Booleans depend on CurrentType: BooleanStringTyp uses "J" and "N", while JaTyp and
 * NeinTyp have fixed values.
 */
using System;
using Raldero.emaw.dyn.xsdSchema.Parser.Model;
using Raldero.emaw.dyn.xsdSchema.Types;

namespace Raldero.emaw.dyn.xmlDocument;

public class XmlValue(string Name, string? value, string baseType, string? currentType = null) : XmlElement(Name, baseType, currentType ?? baseType)
{
	/// <summary>
	/// A null ValueString is exposed as the XmlEmpty sentinel rather than as null.
	/// </summary>
	public override object? Value => (object?)ValueString ?? XmlEmpty;
	public string? ValueString { get; set; } = value;

	public override string[] Keys => Array.Empty<string>();
	public override XmlElement this[string key]
	{
		get
		{
			return XmlEmpty;
		}
		set
		{
			throw new Exception();
		}
	}
	public override DateTime? GetDateTime() { return DateTime.TryParse(ValueString, out var result) ? result : null; }
	public override decimal? GetDecimal() { return decimal.TryParse(ValueString, out var result) ? result : null; }
	public override int? GetInteger() { return int.TryParse(ValueString, out var result) ? result : null; }
	public override Guid? GetGuid() { return Guid.TryParse(ValueString, out var result) ? result : null; }
	public override void SetDateTime(DateTime? value) { ValueString = value.ToString(); }
	public override void SetDecimal(decimal? value) { ValueString = value.ToString(); }
	public override void SetInteger(int? value) { ValueString = value.ToString(); }
	public override void SetGuid(Guid? value) { ValueString = value.ToString(); }
	public override void SetString(string? value) { ValueString = value; }
	public override int GetCount()
	{
		// The count is 0 only for the shared XmlEmpty instance and is 1 otherwise, even when
		// ValueString is null.
		return IsNull() ? 0 : 1;
	}

	public override string? GetString()
	{
		return ValueString;
	}

	public override bool IsNull()
	{
		return ReferenceEquals(this, XmlEmpty);
	}

	/// <summary>
	/// Null clears the value. JaTyp and NeinTyp store their fixed letter whatever the input. Other
	/// types store "True" or "False", which bool.TryParse reads back.
	/// </summary>
	public override void SetBool(bool? value)
	{
		if (!value.HasValue)
		{
			ValueString = null;
			return;
		}
		switch (CurrentType)
		{
			case "{http://ba.emaw.types}BooleanStringTyp":
				ValueString = value.Value ? "J" : "N";
				return;
			case "{http://ba.emaw.types}JaTyp":
				ValueString = "J";
				return;
			case "{http://ba.emaw.types}NeinTyp":
				ValueString = "N";
				return;
		}
		ValueString = value.ToString();
	}

	public override string ToString()
	{
		return $"{Name}: {ValueString}";
	}

	public override bool? GetBool()
	{
		// For BooleanStringTyp, only an exact "J" is true, and anything else, including null, is
		// false.
		switch (CurrentType)
		{
			case "{http://ba.emaw.types}BooleanStringTyp":
				return (ValueString == "J");
			case "{http://ba.emaw.types}JaTyp":
				return true;
			case "{http://ba.emaw.types}NeinTyp":
				return false;
		}
		return bool.TryParse(ValueString, out bool result) ? result : null;
	}
}
