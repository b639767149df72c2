/*
 * Shows a signed balance as its absolute amount with two decimals, followed by H for zero or
 * positive values and S for negative ones. It also parses such text back into a signed double.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    public class SaldoToSHConverter:IValueConverter
    {
        private static SaldoToSHConverter _Instance;
        private SaldoToSHConverter()
        {
        }

        public static SaldoToSHConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new SaldoToSHConverter();
                }

                return _Instance;
            }
        }


        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 0;
            // Parsing and the N2 format use the current thread culture, not the culture argument.
            // Null or text that does not parse gives null.
            if(value == null || !double.TryParse(value.ToString(), out result))
            {
                return null;
            }
            else
            {
                // Zero counts as H, so 0 gives "0.00 H", while -12.3 gives "12.30 S" under en-US
                // formatting.
                if (result >= 0)
                    return result.ToString("N2") + " H";
                else
                    return Math.Abs(result).ToString("N2") + " S";
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string s = value.ToString();
            double result = 0;
            if (s.EndsWith(" S"))
            {
                // TrimEnd removes every trailing space and S character. The default number style
                // accepts group separators, so under en-US "1,234.50 S" becomes -1234.5. Text with
                // neither suffix gives null.
                if(double.TryParse(s.TrimEnd(" S".ToCharArray()), out result))
                {
                    return -1 * result;
                }
            }
            else if(s.EndsWith(" H"))
            {
                if (double.TryParse(s.TrimEnd(" H".ToCharArray()), out result))
                {
                    return result;
                }
            }

            return null;
        }
    }
}
