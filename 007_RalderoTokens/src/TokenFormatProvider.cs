/*
 * Formats placeholder values for string.Format: GetFormat returns this instance as the
 * ICustomFormatter, so each format item reaches Format. DateTime values accept a fixed set of
 * letter codes mapped to .NET patterns. Other formats and types go to the value's own IFormattable
 * formatting in the current culture.
 */
using System.Globalization;

namespace Raldero.Tokens;

public class TokenFormatProvider : IFormatProvider, ICustomFormatter
{
	/// <summary>
	/// When true, an invalid format string yields a fallback instead of throwing; the parameterless
	/// constructor leaves it false.
	/// </summary>
	private readonly bool SilentProcessing;

	public TokenFormatProvider() { }

	public TokenFormatProvider(bool SilentProcessing)
	{
		this.SilentProcessing = SilentProcessing;
	}

	public string Format(string format, object arg, IFormatProvider formatProvider)
	{
		if (arg?.GetType() == typeof(DateTime))
		{
			// custom handling of dates
			var d = (DateTime)arg;
			// Codes match case-sensitively, and the month-name patterns use the current culture
			// because ToString gets no provider.
			switch (format)
			{
				case "TTMMJJJJ":
					return d.ToString("dd.MM.yyyy");
				case "TTMMJJ":
					return d.ToString("dd.MM.yy");
				case "JJJJMMTT":
					return d.ToString("yyyy-MM-dd");
				case "JJMMTT":
					return d.ToString("yy-MM-dd");
				case "TMMJ":
					return d.ToString("d. MMMM yyyy");
				case "TMJ":
					return d.ToString("d. MMM. yyyy");
				case "HHMMSS":
					return d.ToString("HH:mm:ss");
				case "HHMM":
					return d.ToString("HH:mm");
				case "JJ":
					return d.ToString("yy");
				case "JJJJ":
					return d.ToString("yyyy");
				default:

					try { return HandleOtherFormats(format, arg); }
					catch (FormatException fe)
					{
						// Default formatter on EXC
						if (SilentProcessing) return d.ToShortDateString();
						throw new FormatException("The format of '" + format + "' is invalid.", fe);
					}
			}
		}

		// do custom processing for other cases/types
		try { return HandleOtherFormats(format, arg); }
		catch (FormatException fe)
		{
			if (SilentProcessing) return string.Empty;
			throw new FormatException("The format of '" + format + "' is invalid.", fe);
		}
	}

	public object GetFormat(Type formatType)
	{
		return formatType == typeof(ICustomFormatter) ? this : null;
	}

	private string HandleOtherFormats(string format, object arg)
	{
		// Null and values that are not IFormattable ignore the format and use ToString, which is
		// empty for null, so only IFormattable values can raise FormatException.
		if (arg is IFormattable formattable)
			return formattable.ToString(format, CultureInfo.CurrentCulture);
		return arg?.ToString() ?? string.Empty;
	}
}
