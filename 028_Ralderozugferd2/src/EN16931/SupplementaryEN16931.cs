/*
 * Turns plain .NET values into the XML-serializable EN16931 wrapper objects (IDs, codes, texts,
 * notes, dates, amounts), each call building a fresh object. IDs holds two identifier strings, the
 * second made by appending a suffix to the first.
 */
using System;
using System.Linq;
using Raldero.zugferd2.EN16931.Codelists;

namespace Raldero.zugferd2.EN16931;

public static class Helpers
{
	public static IDType GetID(string value)
			=> new IDType { Value = value };

	public static IDType GetID(int value)
			=> new IDType { Value = value.ToString() };

	public static IDType GetID(string Value, string schemeID)
			=> new IDType { Value = Value, schemeID = schemeID };

	public static IDType GetID(int Value, string schemeID)
			=> GetID(Value.ToString(), schemeID);

	public static DocumentCodeType GetDocumentCode(DocumentCodeContentType value)
			=> new DocumentCodeType { Value = value };

	//[102] is CCYYmmdd
	public static DateTimeType GetDateTime(DateTime date)
			=> new DateTimeType
			{
				Item = new DateTimeTypeDateTimeString()
				{
					format = 102.ToString(),
					Value = date.ToString("yyyyMMdd")
				}
			};

	/// <summary>
	/// Writes the date as yyyyMMdd, tagged with format code 102, as the comment above GetDateTime
	/// states.
	/// </summary>
	public static FormattedDateTimeType GetFormattedDateTime(DateTime date)
			=> new FormattedDateTimeType
			{
				DateTimeString = new FormattedDateTimeTypeDateTimeString
				{
					format = 102.ToString(),
					Value = date.ToString("yyyyMMdd")
				}
			};

	public static CodeType GetCode(string Code)
			=> new CodeType { Value = Code };

	public static TextType GetText(string Text)
	{
		// A null text yields no element rather than an empty one.
		if (Text == null)
		{
			return null;
		}
			
		if (Text.Contains('\u001E')) {
			TextType output = new TextType();
			output.Value = new string(Text.Where(c => c != '\u001E').ToArray());
			return output;
		}

		return new TextType { Value = Text };
	}

	/// <summary>
	/// Unlike GetText, keeps nulls and does not strip U+001E.
	/// </summary>
	public static TextType[] GetTexts(params string[] Text)
			=> Text.Select(x => new TextType { Value = x }).ToArray();


	public static NoteType GetNote(string Text, UNTDID4451 Type = UNTDID4451.AAI)
			=> new NoteType
			{
				Content = GetText(Text),
				SubjectCode = GetCode(Type.ToString())
			};
	/// <summary>
	/// Null strings are skipped; each remaining text becomes one note with the same subject code.
	/// </summary>
	public static NoteType[] GetNotes(UNTDID4451 Type = UNTDID4451.AAI, params string[] Text)
			=> Text.Where(x => x != null).Select(x => GetNote(x, Type)).ToArray();

	/// <summary>
	/// A null currency leaves currencyID null; the double is cast to decimal.
	/// </summary>
	public static AmountType GetCurrency(double Amount, CurrencyCodeContentType? CurrencyCode = null)
			=> new AmountType { currencyID = CurrencyCode?.ToString(), Value = (decimal)Amount };

}

public static class IDs
{
	public static string BT24 = "urn:cen.eu:en16931:2017";
	/// <summary>
	/// Computed once when the class initializes, so a later change to BT24 does not reach it.
	/// </summary>
	public static string BT24_XRechnung = BT24 + "#compliant#urn:xoev-de:kosit:standard:xrechnung_1.2";
}
