/*
 * Validation attribute that passes only when the value is an enumerable with at least one element;
 * null, non-enumerables and empty collections fail, and a string counts as its characters.
 */
namespace Priletra.text.common
{
    using System.Collections;
    using System.ComponentModel.DataAnnotations;
    using System.Linq;

    public class CollectionsHasElementsValidationAttribute : ValidationAttribute
    {
        public CollectionsHasElementsValidationAttribute()
        {
        }

        public override bool IsValid(object value)
        {
            if (!(value is IEnumerable enumerable))
                return false;
            return enumerable.Cast<object>().Any(); 
        }
    }
}
