using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert den Eingequellten Wert auf ob dieser kleiner ist als der im Parameter gesetzte Wert.
	/// </summary>
	[ValueConversion(typeof(double), typeof(bool))]
    public class IsLessThanConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private IsLessThanConverter()
        {
        }
        /// <summary>
        /// Konvertiert den Eingequellten Wert auf ob dieser kleiner ist als der im Parameter gesetzte Wert.
        /// </summary>
        /// <param name="value">Der <see cref="Binding"/>Wert dieser geprüft werden soll</param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Der Wert welcher übergeben wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both sides are read as double. Numeric types and invariant-culture number strings
            // (such as a parameter from XAML) are converted; anything else falls through to false.
            if (TryGetDouble(value, out double actualDoubleValue))
            {
                if (TryGetDouble(parameter, out double paramDoubleValue))
                {
                    return actualDoubleValue < paramDoubleValue;
                }
            }
            // Reached for any type mismatch as well as null, so false can also mean "not
            // comparable".
            return false;
        }

        private static bool TryGetDouble(object input, out double result)
        {
            result = 0;
            if (input is string text)
                return double.TryParse(text, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out result);
            if (input is byte || input is sbyte || input is short || input is ushort || input is int || input is uint
                || input is long || input is ulong || input is float || input is double || input is decimal)
            {
                result = System.Convert.ToDouble(input, System.Globalization.CultureInfo.InvariantCulture);
                return true;
            }
            return false;
        }
        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        /// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes. </param>
        /// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Throws, so this converter can only be bound one way.
            throw new NotSupportedException();
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static IsLessThanConverter Instance = new IsLessThanConverter();
    }
}
