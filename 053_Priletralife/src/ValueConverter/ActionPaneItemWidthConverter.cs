/*
 * Converter that subtracts the parameter from the bound value, both parsed as doubles from their
 * text. For example, a value of 300 with the parameter 40 gives 260. One lazily created instance
 * is shared.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    public class ActionPaneItemWidthConverter : IValueConverter
    {
        private static ActionPaneItemWidthConverter _Instance;

        private ActionPaneItemWidthConverter()
        {
        }

        public static ActionPaneItemWidthConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActionPaneItemWidthConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                // Both texts are parsed with the current culture, not with the culture passed to
                // the converter.
                if (double.TryParse(value.ToString(), out double wert) && double.TryParse(parameter.ToString(), out double parameterwert))
                {
                    return wert - parameterwert;
                }
            }
            // A null or unparsable input gives an int 0, not a double.
            return 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) => Binding.DoNothing;
    }
}
