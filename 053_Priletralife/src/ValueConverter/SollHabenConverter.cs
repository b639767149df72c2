/*
 * Convert ignores its value, target type, parameter and culture, and returns the same constant
 * text for every input. Converting back returns Binding.DoNothing, so the source is never written.
 */
using Priletra.life.Enumerations;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class SollHabenConverter : IValueConverter 
    {
        /// <summary>
        /// Created on first access through Instance and reused for every later call.
        /// </summary>
        private static SollHabenConverter _Instance;

        private SollHabenConverter() { }

        public static SollHabenConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SollHabenConverter();
                }

                return _Instance;
            }
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return "ERROR";

        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return System.Windows.Data.Binding.DoNothing;
        }
    }
}
