// Gap: ConcatString over a list of texts, written from its callers in 053 (comment lines of the AsA flex
// billing joined with a separator); 061's ConcatString joins only two texts.
namespace Raldero.Infrastructure.Extensions
{
    public static class StringListExtensions
    {
        public static string ConcatString(this IEnumerable<string> values, string separator)
        {
            return string.Join(separator, values);
        }
    }
}
