using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace seltania.controlsWPF
{
    public static class EnumerableExtensions
    {
        /// <summary>
        /// Copies the elements into a list right away; an element of the wrong type throws here
        /// rather than later.
        /// </summary>
        public static IEnumerable<T> ToIEnumerable<T>(this IEnumerable Value) where T : class
        {
            return Value.Cast<T>().ToList();
        }

        public static IEnumerable<object> ToIEnumerable(this IEnumerable Value) => Value.ToIEnumerable<object>();
    }
}
