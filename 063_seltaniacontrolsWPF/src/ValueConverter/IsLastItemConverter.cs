using System;
using System.Collections;
using System.Linq;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob das gesetzte Item das letzte einer gesetzten Liste ist.
	/// </summary>
	[ValueConversion(typeof(object), typeof(object))]
    public class IsLastItemConverter : IMultiValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private IsLastItemConverter()
        {
        }

        ///<inheritdoc/>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Needs the list at index 0 and the item at index 1. A missing value or a non-list
            // gives false.
            if (values.Length < 2 || !(values[0] is IEnumerable iEnum))
            {
                return false;
            }

            // Compares with Equals, so value types boxed separately match by value. An empty list
            // gives false.
            var items = iEnum.ToIEnumerable<object>().ToArray();
            return items.Length > 0 && object.Equals(items[items.Length - 1], values[1]);
        }

        ///<inheritdoc/>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            return null;
        }

        /// <summary>
        /// Instanz des Konverters
        /// </summary>
        public static readonly IsLastItemConverter Instance = new IsLastItemConverter();
    }
}
