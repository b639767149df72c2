using System.Globalization;

namespace Raldero.Infrastructure.Extensions
{
    /// <summary>
    /// Gap: the decimal twin of InfrastructureExtensions.ToDoubleInvariant (061), which the import
    /// mapping calls for decimal columns.
    /// </summary>
    public static class DecimalInvariantExtensions
    {
        /// <summary>
        /// The number in the text, read with either a comma or a dot as decimal separator.
        /// </summary>
        public static decimal ToDecimalInvariant(this string Value)
        {
            return decimal.Parse(Value.Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
