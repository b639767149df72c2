using System;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace Raldero.Infrastructure.Extensions
{
    /// <summary>
    /// Extension methods written from their callers (050, 051, 033, 053, 004, 063, 024).
    /// </summary>
    public static class InfrastructureExtensions
    {
        /// <summary>True when Value equals one of Values.</summary>
        public static bool In<T>(this T Value, params T[] Values)
        {
            return Values.Contains(Value);
        }

        /// <summary>The plain text of a SecureString; null stays null.</summary>
        public static string ToUnsecure(this SecureString Value)
        {
            if (Value == null)
            {
                return null;
            }
            var ptr = Marshal.SecureStringToGlobalAllocUnicode(Value);
            try
            {
                return Marshal.PtrToStringUni(ptr);
            }
            finally
            {
                Marshal.ZeroFreeGlobalAllocUnicode(ptr);
            }
        }

        /// <summary>True when both hold the same plain text (two nulls are equal).</summary>
        public static bool StringEquals(this SecureString Value, SecureString Other)
        {
            return Value.ToUnsecure() == Other.ToUnsecure();
        }

        /// <summary>Trims the text and cuts it to maxLength characters; null stays null.</summary>
        public static string TrimString(this string Value, int maxLength)
        {
            if (Value == null)
            {
                return null;
            }
            Value = Value.Trim();
            return Value.Length > maxLength ? Value.Substring(0, maxLength) : Value;
        }

        /// <summary>Trims the text; a longer text is cut so that it ends with the ellipsis within maxLength characters. Null stays null.</summary>
        public static string TrimString(this string Value, int maxLength, string ellipsis)
        {
            if (Value == null)
            {
                return null;
            }
            Value = Value.Trim();
            return Value.Length > maxLength ? Value.Substring(0, maxLength - ellipsis.Length) + ellipsis : Value;
        }

        /// <summary>The innermost exception of the chain.</summary>
        public static Exception GetLastInnerException(this Exception exception)
            => exception.InnerException == null ? exception : exception.InnerException.GetLastInnerException();

        /// <summary>The IBAN in groups of four characters, e.g. "DE89 3704 0044 0532 0130 00".</summary>
        public static string ToFormattedIBAN(this string IBAN)
        {
            if (IBAN == null)
            {
                return null;
            }
            var compact = new string(IBAN.Where(c => !char.IsWhiteSpace(c)).ToArray()).ToUpperInvariant();
            return string.Join(" ", Enumerable.Range(0, (compact.Length + 3) / 4)
                .Select(i => compact.Substring(i * 4, Math.Min(4, compact.Length - i * 4))));
        }

        /// <summary>
        /// Age in whole years on Stichtag (today when null): one year less while the birthday has
        /// not yet come in that year.
        /// </summary>
        public static int ToAge(this DateTime Birthday, DateTime? Stichtag = null)
        {
            var day = (Stichtag ?? DateTime.Today).Date;
            var age = day.Year - Birthday.Year;
            if (day.Month < Birthday.Month || (day.Month == Birthday.Month && day.Day < Birthday.Day))
            {
                age--;
            }
            return age;
        }

        /// <summary>
        /// The number in the text, read with either a comma or a dot as decimal separator
        /// ("12,5" and "12.5" both give 12.5), whatever the current culture.
        /// </summary>
        public static double ToDoubleInvariant(this string Value)
        {
            return double.Parse(Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// True for name@domain.tld where the name holds only letters, digits and .!#$%&amp;*+-=?_|
        /// and ends with a letter or digit (the rule 053's user-name check tells the user); null is
        /// no address.
        /// </summary>
        public static bool IsValidMailAddress(this string Value)
        {
            return Value != null && MailAddressPattern.IsMatch(Value);
        }

        private static readonly System.Text.RegularExpressions.Regex MailAddressPattern = new System.Text.RegularExpressions.Regex(
            @"^[\p{L}\d.!#$%&*+\-=?_|]*[\p{L}\d]@([\p{L}\d]([\p{L}\d-]*[\p{L}\d])?\.)+\p{L}{2,}$");
    }
}
