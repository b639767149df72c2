/*
 * Combines a bound year and month into a DateTime for the first day of that month. It also splits
 * a DateTime back into year and month, dropping the day.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    /// <summary>
    /// Der Converter wandelt dei einzelnen Werte von JAHR, MONAT und in den entsprechenden Wert vom Typ DateTime um.
    /// </summary>
    [ValueConversion(typeof(int), typeof(string))]
    public class MonthYearToDateConverter : IMultiValueConverter
    {
        private static MonthYearToDateConverter _Instance;
        private MonthYearToDateConverter()
        {
        }

        public static MonthYearToDateConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new MonthYearToDateConverter();
                }

                return _Instance;
            }
        }

       
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Both values must be boxed ints and the month must lie in 1 to 12, otherwise null is
            // returned. A year outside 1 to 9999 still reaches the DateTime constructor, which
            // throws ArgumentOutOfRangeException.
            if (values.Length == 2 && values[0] is int && values[1] is int && (int)values[1] > 0 && (int)values[1] <= 12)
            {
                return new DateTime((int)values[0], (int)values[1], 1);
            }
            else
            {
                return null;
            }
        }



        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            if (value is DateTime)
            {
                DateTime d = (DateTime)value;
                return new object[] { d.Year, d.Month };
            }
            else
            {
                // Any value that is not a DateTime gives two null slots, one for the year and one
                // for the month.
                return new object[2];
            }
        }

    }
}
