/*
 * WPF value converter for amount fields, shared through one lazily created instance. Values are
 * shown as doubles with two decimals. When reading input back with the CashUseAutoDecimal setting
 * on, a number typed without a comma is taken as cents.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using Raldero.Infrastructure.Extensions;

namespace Priletra.life.Content.Finanzen
{
    public class AutoDecimalConverter : IValueConverter
    {
        private static AutoDecimalConverter _Instance;

        private AutoDecimalConverter()
        {
        }

        public static AutoDecimalConverter Instance
        {
            get
            {
                // Created on first access and reused by every later call.
                if (_Instance == null)
                {
                    _Instance = new AutoDecimalConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                // The value must be a boxed double; N2 formats with the current thread culture,
                // not the culture argument, e.g. 1234.5 shows as 1.234,50 under a German culture.
                return ((double)value).ToString("N2");
            }
            else
            {
                return null;
            }

        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (App.Settings.CashUseAutoDecimal)
            {
                if (value != null)
                {
                    // Input without a comma is divided by 100, so 1250 becomes 12.5, while input
                    // containing a comma is divided by 1, as it already holds decimals.
                    return value.ToString().ToDoubleInvariant() / (value.ToString().Contains(",") ? 1 : 100);
                }
                else
                {
                    return null;
                }
            }
            else
            {
                if (value != null)
                {
                    return value.ToString().ToDoubleInvariant();
                }
                else
                {
                    return null;
                }
            }
        }

    }
}
