/*
 * Turns a bool into a Visibility with the usual mapping reversed: false shows the element and true
 * hides it. The converter parameter picks which hidden state is used. One shared instance is
 * handed out through Instance, and ConvertBack maps any state other than Visible back to true.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
    [ValueConversion(typeof(bool), typeof(Visibility))]
    public class BooleanToVisibilityReverseConverter : IValueConverter
    {
        #region Singleton
        private BooleanToVisibilityReverseConverter() { }

        /// <summary>
        /// Backing field for Instance. It is filled on the first read and reused after that.
        /// </summary>
        private static BooleanToVisibilityReverseConverter _Instance;

        /// <summary>
        /// Achtung: Nur für XAML clients dann aber ohne <x:prog/>
        /// </summary>
        public static BooleanToVisibilityReverseConverter Instance => _Instance ?? (_Instance = new BooleanToVisibilityReverseConverter());
        #endregion

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is bool)
            {
                var state = (bool)value;

                Visibility invisibleState;

                // A missing, empty or unparsable parameter falls back to Collapsed. With the
                // parameter "Hidden", true returns Hidden.
                if (string.IsNullOrEmpty(parameter?.ToString()) ||
                    !Enum.TryParse(parameter.ToString(), out invisibleState))
                    invisibleState = Visibility.Collapsed;

                return state ? invisibleState : Visibility.Visible;
            }

            // Null or any value that is not a bool leaves the element visible.
            return Visibility.Visible;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is Visibility)
            {
                var state = (Visibility)value;
                // Hidden and Collapsed both give true, so the round trip holds whichever hidden
                // state the parameter chose.
                return state != Visibility.Visible;
            }

            // A value that is not a Visibility also gives true.
            return true;
        }
    }
}
