/*
 * Trims surrounding whitespace, then cuts to at most maxLength characters, and null passes through
 * unchanged. For example, "  abcdef " with 4 gives "abcd".
 */
using System;

namespace Priletra.renvaren
{
    public static class ExtensionMethods
    {
        public static string TrimString(this string str, int maxLength)
        {
            if (str == null)
            {
                return str;
            }
            str = str.Trim();
            if (str.Length > maxLength)
            {
                str = str.Substring(0, maxLength);
            }
            return str;
        }
    }
}
