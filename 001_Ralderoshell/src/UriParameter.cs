using System.Text.RegularExpressions;

namespace Raldero.shell;

internal partial class UriParameter : Parameter
{
    /// <summary>
    /// Accepts only the priletra scheme, a non-empty authority, optional path segments and an
    /// optional query; fragments and spaces fail.
    /// </summary>
    private const string RegExPattern = "^priletra:\\/\\/[a-zA-Z0-9\\-._~%!$&'()*+,;=]+(\\/[a-zA-Z0-9\\-._~%!$&'()*+,;=]*)*(\\?[a-zA-Z0-9\\-._~%!$&'()*+,;=]*)?$";

    /// <summary>
    /// Throws ArgumentException on a non-matching value, so Uri is never null once constructed.
    /// </summary>
    internal UriParameter(string value)
    {
        if (!IsValid(value))
            throw new ArgumentException("Is not a valid Priletra.life-URI.");
        else
            this.Uri = value;
    }

    internal static bool IsValid(string value) => UrlRegEx().IsMatch(value);

    internal string? Uri { get; set; }

    [GeneratedRegex(RegExPattern, RegexOptions.IgnoreCase, 
        "de-DE")]
    private static partial Regex UrlRegEx();
}
