namespace Priletra.note.common
{
    // Gap: the callers here (and 053) call TrimString(maxLength, ellipsis); 061's
    // Raldero.Infrastructure.Extensions only holds TrimString(maxLength). This overload belongs there.
    internal static class StringExtensions
    {
        /// <summary>Trims the text; a longer text is cut so that it ends with the ellipsis within maxLength characters. Null stays null.</summary>
        public static string TrimString(this string Value, int maxLength, string ellipsis)
        {
            if (Value == null)
                return null;
            Value = Value.Trim();
            return Value.Length > maxLength ? Value.Substring(0, maxLength - ellipsis.Length) + ellipsis : Value;
        }
    }
}
