/*
 * Input checks and identifier escaping. GUID strings are matched against a lazily built,
 * case-insensitive regex with a one-second timeout, and table and column names go through an
 * identifier conversion in LlCore.
 */
using System;
using System.Text.RegularExpressions;
using evrilix.Reporting.Repository;

namespace evrilix.Reporting.AdhocDesign.Utils;

[System.ComponentModel.Browsable(false), System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public static class Validation
{
	private static Regex _validGuid;

	/// <summary>
	/// RegexTimeout is set during static initialization, before this property can first run, so the
	/// regex is built with the one-second timeout.
	/// </summary>
	private static Regex ValidGuid => _validGuid ??= new Regex(@"^[A-F0-9]{8}-[A-F0-9]{4}-[A-F0-9]{4}-[A-F0-9]{4}-[A-F0-9]{12}$", RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase, RegexTimeout);

	public static void EnsureValidGuid(string guid)
	{
		// Requires the 8-4-4-4-12 hyphenated hex form without braces, as in the Guid "D" format;
		// null or empty input also throws.
		if (string.IsNullOrEmpty(guid) || !ValidGuid.IsMatch(guid))
		{
			throw new ArgumentException("invalid guid");
		}
	}

	public static string EscapeTableNameOrFullIdentifier(string input)
	{
		return LlCore.LlUtilsIDFromOrgIDStatic(input, 0);
	}

	public static string EscapeColumnName(string input)
	{
		// Prepends an underscore before the conversion and removes the first character of the
		// result.
		return LlCore.LlUtilsIDFromOrgIDStatic("_" + input, 0).Substring(1);
	}

	static TimeSpan RegexTimeout = TimeSpan.FromSeconds(1);
}
