/*
 * Value converter between a single item and a sequence: Convert reads the first element of a
 * sequence, and ConvertBack wraps a value in a new one-element list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.Scheduler
{
    public class ObjectToListOfObjectConverter : IValueConverter
    {
        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only sequences of reference types pass this test, because IEnumerable covariance
            // does not cover value types; a List<int> therefore yields null. An empty sequence
            // also yields null through FirstOrDefault.
            if (value is IEnumerable<object>)
            {
                return (value as IEnumerable<object>).FirstOrDefault();
            }
            else
                return null;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return new List<object>(new object[] { value });
        }
    }
}
