using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Klasse welche einen Binding-Konverter kapselt.
	/// </summary>
	public class OneWayValueConverter : IValueConverter
    {
        /// <summary>
        /// Instanziert den Konverter mit der übergebenen Konvertierungsfunktion.
        /// </summary>
        /// <param name="ConvertFunction">Die Funktion, die Wert und Parameter erhält.</param>
        public OneWayValueConverter(Func<object, object, object> ConvertFunction)
        {
            // A null function is not rejected here; it only fails on the first Convert.
            Converter = ConvertFunction;
        }


        private readonly Func<object, object, object> Converter;

        /// <summary>
        /// Konvertiert den Wert über die gekapselte Funktion.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Target type and culture are not passed on; the function sees only the value and the
            // parameter.
            return Converter(value, parameter);
        }

        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always null, because the wrapped function has no inverse.
            return null;
        }
    }
}
