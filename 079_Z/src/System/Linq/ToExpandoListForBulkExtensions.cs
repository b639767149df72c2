using System.Collections.Generic;
using System.Dynamic;

namespace System.Linq
{
    /// <summary>
    /// Extensions for IQueryable
    /// </summary>
    public static class ToExpandoListForBulkExtensions
    {
        /// <summary>
        /// Converts the specified source to a list ExpandoObject for Bulk.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// A list of ExpandoObject.
        /// </returns>
        public static List<ExpandoObject> ToExpandoListForBulk<T>(this IEnumerable<Dictionary<string, T>> source)
        {
            // Each dictionary becomes one ExpandoObject, keeping the source order.
            var output = new List<ExpandoObject>();

            foreach (var item in source)
            {
                var expando = new ExpandoObject();

                var expandoDictionary = (IDictionary<string, object>)expando;

                foreach (var kvp in item)
                {
                    // Add rather than indexer: a duplicate key throws instead of overwriting. Keys
                    // are case-sensitive in the expando, so "Id" and "id" stay separate members.
                    expandoDictionary.Add(kvp.Key, kvp.Value);
                }

                output.Add(expando);
            }

            return output;
        }
    }
}
