using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace Raldero.Infrastructure.Extensions
{
    /// <summary>
    /// Name helpers written from their callers in 053 (field, table, token and file names).
    /// </summary>
    public static class StringExtensions
    {
        /// <summary>
        /// The text in English letters: umlauts and ß written out (Ä as Ae, ö as oe, ß as ss), other
        /// accents dropped (é as e); everything else stays. "Müller Straße" gives "Mueller Strasse".
        /// Null gives null.
        /// </summary>
        public static string AsEnglishName(this string Value)
        {
            if (Value == null)
                return null;
            StringBuilder sb = new StringBuilder();
            foreach (char c in Value)
            {
                switch (c)
                {
                    case 'Ä': sb.Append("Ae"); break;
                    case 'Ö': sb.Append("Oe"); break;
                    case 'Ü': sb.Append("Ue"); break;
                    case 'ä': sb.Append("ae"); break;
                    case 'ö': sb.Append("oe"); break;
                    case 'ü': sb.Append("ue"); break;
                    case 'ß': sb.Append("ss"); break;
                    default:
                        foreach (char d in c.ToString().Normalize(NormalizationForm.FormD))
                            if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(d) != System.Globalization.UnicodeCategory.NonSpacingMark)
                                sb.Append(d);
                        break;
                }
            }
            return sb.ToString().Normalize(NormalizationForm.FormC);
        }

        /// <summary>
        /// Wildcard match of the whole text, as VB's Like with text comparison: * any run, ? one
        /// character, # one digit, [..] one of the listed characters ([!..] none of them); case is
        /// ignored. "*ball*" matches "Fußball". A null text matches nothing.
        /// </summary>
        public static bool Like(this string Value, string Pattern)
        {
            if (Value == null || Pattern == null)
                return false;
            StringBuilder sb = new StringBuilder("^");
            for (int i = 0; i < Pattern.Length; i++)
            {
                char c = Pattern[i];
                int close = c == '[' ? Pattern.IndexOf(']', i + 1) : -1;
                if (c == '*') sb.Append(".*");
                else if (c == '?') sb.Append('.');
                else if (c == '#') sb.Append("[0-9]");
                else if (close > i)
                {
                    string set = Pattern.Substring(i + 1, close - i - 1);
                    sb.Append(set.StartsWith("!") ? "[^" + Regex.Escape(set.Substring(1)) + "]" : "[" + Regex.Escape(set) + "]");
                    i = close;
                }
                else sb.Append(Regex.Escape(c.ToString()));
            }
            return Regex.IsMatch(Value, sb.Append('$').ToString(), RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }

        /// <summary>
        /// A file or folder name made from a label: double quotes become single quotes, the
        /// characters \ / : | become "-", and ? * ^ &lt; &gt; are dropped (a "b"/c? gives a 'b'-c).
        /// Null gives an empty name. Same rule as Priletra.life.drive's QLEnumerations.AsFilenameName.
        /// </summary>
        public static string AsFilenameName(this string Value)
        {
            if (Value == null)
            {
                return string.Empty;
            }
            return Regex.Replace(Regex.Replace(Value.Replace("\"", "'"), @"[\\/:|]", "-"), "[?*^<>]", "");
        }

        /// <summary>
        /// A variable name made from a label, as used in tokens, field names and report variables:
        /// the text is split into words at every character that is not a letter or digit, and the
        /// words are joined again.
        /// camelCase: each word after the first starts upper case ("Anzahl der Tage" gives
        /// "AnzahlDerTage"); otherwise the words keep their case.
        /// upperCase: the whole name is upper case.
        /// allowSpaces: the words are joined with one space; otherwise without separator.
        /// keepUmlauts: ä ö ü ß stay; otherwise they become ae oe ue ss (Ä gives Ae).
        /// isTechnicalName: a name that starts with a digit gets a leading "_".
        /// </summary>
        public static string AsVariableName(this string Value, bool camelCase = true, bool upperCase = false, bool allowSpaces = false, bool keepUmlauts = false, bool isTechnicalName = false)
        {
            if (!keepUmlauts)
            {
                Value = new StringBuilder(Value)
                    .Replace("ä", "ae").Replace("ö", "oe").Replace("ü", "ue")
                    .Replace("Ä", "Ae").Replace("Ö", "Oe").Replace("Ü", "Ue").Replace("ß", "ss")
                    .ToString();
            }
            var words = Regex.Split(Value, @"[^\p{L}\p{Nd}]+").Where(w => w.Length > 0).ToArray();
            if (camelCase)
            {
                words = words.Select((w, i) => i == 0 ? w : char.ToUpper(w[0]) + w.Substring(1)).ToArray();
            }
            var name = string.Join(allowSpaces ? " " : string.Empty, words);
            if (upperCase)
            {
                name = name.ToUpper();
            }
            if (isTechnicalName && name.Length > 0 && char.IsDigit(name[0]))
            {
                name = "_" + name;
            }
            return name;
        }

        /// <summary>
        /// The form 053's callers use for field lengths: the text loses the padding character at both
        /// ends and is cut to maxLength characters; trimSide 0 keeps the start (cuts the end), any
        /// other value keeps the end. Null stays null.
        /// </summary>
        public static string TrimString(this string Value, int maxLength, int trimSide = 0, char padding = ' ')
        {
            if (Value == null)
            {
                return null;
            }
            Value = Value.Trim(padding);
            if (Value.Length <= maxLength)
            {
                return Value;
            }
            return trimSide == 0 ? Value.Substring(0, maxLength) : Value.Substring(Value.Length - maxLength);
        }

        /// <summary>
        /// Edit distance of two texts (insertions, deletions and substitutions of single characters),
        /// compared case-insensitively, as the imports use it to find the nearest catalogue name; a
        /// null text counts as empty.
        /// </summary>
        public static int LevenshteinDistance(string First, string Second)
        {
            var a = (First ?? "").ToLowerInvariant();
            var b = (Second ?? "").ToLowerInvariant();
            var previous = new int[b.Length + 1];
            var current = new int[b.Length + 1];
            for (var j = 0; j <= b.Length; j++) previous[j] = j;
            for (var i = 1; i <= a.Length; i++)
            {
                current[0] = i;
                for (var j = 1; j <= b.Length; j++)
                {
                    var cost = a[i - 1] == b[j - 1] ? 0 : 1;
                    current[j] = Math.Min(Math.Min(current[j - 1] + 1, previous[j] + 1), previous[j - 1] + cost);
                }
                (previous, current) = (current, previous);
            }
            return previous[b.Length];
        }

        /// <summary>
        /// The name an SMTP client announces in its greeting (HELO/EHLO): the host name with every
        /// character other than a letter, digit, '-' or '.' replaced by '-'. Null or empty stays as it is.
        /// </summary>
        public static string ToSmtpHostName(this string HostName)
        {
            if (string.IsNullOrEmpty(HostName))
            {
                return HostName;
            }
            return new string(HostName.Select(c => (c < 128 && char.IsLetterOrDigit(c)) || c == '-' || c == '.' ? c : '-').ToArray());
        }
    }
}
