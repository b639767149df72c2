/*
 * Multi-binding converter that returns Horizontal only when the first value exceeds three times
 * the second. For example, 700 and 200 give Horizontal because 700 > 600. Anything else, including
 * null or unparsable values, gives Vertical.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Raldero.Components.UI;

namespace Priletra.life.ValueConverter
{
    public class ActionPaneOrientationConverter : IMultiValueConverter
    {
        private static ActionPaneOrientationConverter _Instance;

        private ActionPaneOrientationConverter()
        {
        }

        public static ActionPaneOrientationConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new ActionPaneOrientationConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values != null && values[0] != null && values[1] != null)
            {
                if (double.TryParse(values[0].ToString(), out double arg0) && double.TryParse(values[1].ToString(), out double arg1))
                {
                    // The comparison is strict, so 600 and 200 still give Vertical.
                    if (arg0 > (3 * arg1))
                    {
                        return Orientation.Horizontal;
                    }
                }
            }
            return Orientation.Vertical;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Conversion back is not supported, and null is returned.
            return null;
        }
    }
}
