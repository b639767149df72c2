// Gap: ToNumString over an enum value, written from its callers in 053 (the BAMF accessibility
// codes of an order's settings, stored as their numbers, e.g. "1500").
namespace Raldero.Infrastructure.Extensions
{
    public static class EnumNumberExtensions
    {
        public static string ToNumString(this System.Enum value)
        {
            return System.Convert.ToInt64(value).ToString(System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
