using System;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security;

namespace Raldero.Infrastructure.Extensions
{
    /// <summary>
    /// Extension methods written from their callers (050, 051, 033, 053).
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
    }
}
