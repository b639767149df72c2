/*
 * WPF value converter that joins the elements of any sequence of objects into one string, using
 * each element's ToString() and a separator. The separator is de_DE.KategorienSeperator unless a
 * string converter parameter replaces it; ConvertBack is not supported.
 */
namespace Priletra.text.common.Classes
{
    using Priletra.text.common.Models;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Reflection.Metadata;
    using System.Windows;
    using System.Windows.Data;

    [ValueConversion(typeof(IEnumerable<object>), typeof(string))]
    public class ArrayToStringConverter : IValueConverter
    {
        /// <summary>
        /// Each read creates a new converter; the class has no fields, so any instance behaves the
        /// same.
        /// </summary>
        public static ArrayToStringConverter Instance
        {
            get { return new ArrayToStringConverter(); }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string seperator = Priletra.text.common.Localization.de_DE.KategorienSeperator;

            if (parameter is string strseprator)
                seperator = strseprator ;

            // Null, or a value that is not an IEnumerable<object> (for example a List<int>, since
            // covariance does not cover value types), gives the empty string.
            if(value != null && value is IEnumerable<object> kategorienPfadObjects)
            {
                return string.Join(seperator, kategorienPfadObjects.Select(obj => obj.ToString()));
            }
            return "";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
