/*
 * Reverses a sequence for binding by pushing its items onto a Stack<object>, which enumerates the
 * last pushed item first. Values that are not IEnumerable pass through unchanged.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(IEnumerable<>), typeof(IEnumerable<>))]
    public class EnumerableReverseConverter : IValueConverter
    {
        #region Ctor

        private EnumerableReverseConverter() { }

        #endregion

        #region Static Properties

        private static EnumerableReverseConverter _Instance;
        public static EnumerableReverseConverter Instance
        {
            get { return _Instance ?? (_Instance = new EnumerableReverseConverter()); }
        }

        #endregion

        #region IValueConverter

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var temp = value as IEnumerable;
            if (temp != null)
            {
                // The copy is taken at this point, so later changes to the source collection are
                // not reflected. A string is IEnumerable too, so "abc" comes back as the
                // characters 'c', 'b', 'a'.
                return new Stack<object>(temp.Cast<object>());
            }
            return value;
        }

        public IEnumerable Convert(IEnumerable value)
        {
            return (IEnumerable) Convert(value, null, null, null);
        }

        /// <summary>
        /// Reversing twice restores the original order, so the back conversion reuses Convert.
        /// </summary>
        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Convert(value, targetType, parameter, culture);
        }

        #endregion
    }
}
