/*
 * Shows a bool as check-mark text: "X" for true, "-" for false and an empty string for anything
 * else. ConvertBack reads the text back and treats only "x", in either case, as true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(bool), typeof(string))]
    public class BooleanToXConverter : IValueConverter
    {
        #region Singleton
        private BooleanToXConverter() { }

        private static BooleanToXConverter _Instance;

        /// <summary>
        /// Achtung: Nur für XAML clients da XAML ohne <x:prog/>
        /// </summary>
        public static BooleanToXConverter Instance => _Instance ?? (_Instance = new BooleanToXConverter());
        #endregion

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is bool b)
            {
                if (!b)
                    return "-";

                return "X";

            }

            return string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                return null;

            // ToLower makes the test case-insensitive, so "X" and "x" give true. "-", "" and any
            // other text give false, and only null gives null.
            if (value.ToString().ToLower() == "x")
                return true;

            return false;
        }
    }
}
