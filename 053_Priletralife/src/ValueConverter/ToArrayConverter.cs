/*
 * Makes sure a binding always receives an enumerable. Any IEnumerable passes through unchanged,
 * and anything else, null included, becomes an empty object array.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;




namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(IEnumerable), typeof(IEnumerable))]
    public class ToArrayConverter : IValueConverter
    {
        #region singleton
        private ToArrayConverter() { }

        private static ToArrayConverter _Instance;
        public static ToArrayConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ToArrayConverter();
                }
                return (_Instance);
            }
        }
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A string also implements IEnumerable, so it passes through and is enumerated as
            // characters.
            IEnumerable bytes = value as IEnumerable;

            // No copy is made; an enumerable input is returned as the same instance.
            return (bytes == null ? new object[] { } : bytes);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // DoNothing leaves the bound source unchanged.
            return Binding.DoNothing;
        }
    }
}
