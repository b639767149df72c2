/*
 * Parses a /cni or /CreateNewInstance switch, matched case-insensitively, into one of three
 * settings. These settings decide whether a new instance may be started.
 */
using System.Text.RegularExpressions;

namespace Raldero.shell;

internal partial class CniParameter : Parameter
{
    private const string RegExPattern = "^\\/(cni|CreateNewInstance)\\:(auto|true|false)$";

    internal CniParameter(string value)
    {
        if (!IsValid(value))
            throw new ArgumentException("Is not a valid parameter.");
        else
        {
            // Group 2 holds the word after the colon. For "/CNI:True" it is "True", which the
            // case-insensitive comparisons below map to Switch.True.
            string setting = ParamRegEx().Match(value).Groups[2].Value;

            if (string.IsNullOrWhiteSpace(setting) || setting.Equals("auto", StringComparison.InvariantCultureIgnoreCase))
                this.Value = Switch.Auto;
            else if(setting.Equals("true", StringComparison.InvariantCultureIgnoreCase))
                this.Value = Switch.True;
            else if (setting.Equals("false", StringComparison.InvariantCultureIgnoreCase))
                this.Value = Switch.False;
            else
                throw new ArgumentException("CreateNewInstance value is not processable");
        }
    }

    /// <summary>
    /// The constructor uses this check, and it can also be called before construction to test an
    /// argument without catching an exception.
    /// </summary>
    internal static bool IsValid(string value) => ParamRegEx().IsMatch(value);

    [GeneratedRegex(RegExPattern, RegexOptions.IgnoreCase,
        "de-DE")]
    private static partial Regex ParamRegEx();

    internal Switch Value { get; set; }

    internal enum Switch
    {
        Auto,
        True,
        False
    }
}
