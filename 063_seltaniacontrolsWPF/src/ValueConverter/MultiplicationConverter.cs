using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Multipliziert den Mitgegebenen Wert.
	/// </summary>
	public class MultiplicationConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private MultiplicationConverter()
        {
        }
        /// <summary>
        /// Multipliziert den Mitgegebenen Wert.
        /// </summary>
        /// <param name="value">Der Wert welcher sich gerade im Convert befindet.</param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Der Wert welcher übergeben wird welcher um den im Wert gesetzten wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns>Gibt den im Wert konventiert zurück.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                // NaN rather than 0, so sizes bound to this are left unset instead of collapsing
                // to zero.
                return double.NaN;
            }

            // The parameter is parsed with the current culture, so "1.5" and "1,5" can read
            // differently. A parameter of 0 makes ConvertBack divide by zero.
            var multiplier = System.Convert.ToDouble(parameter);
            return System.Convert.ToDouble(value) * multiplier;
        }

        /// <summary>
        /// Dividiert den Eingegebenenen wert.
        /// </summary>
        /// <param name="value">Der Wert welcher sich gerade im Convert befindet.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Der Wert welcher übergeben wird welcher um den im Wert gesetzten wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null || parameter == null)
            {
                // Gives the same NaN as Convert for missing input.
                return double.NaN;
            }

            var divisor = System.Convert.ToDouble(parameter);
            // The inverse of Convert. Example: parameter 2 turns 10 into 5. A parameter of 0 gives
            // infinity or NaN and does not throw.
            return System.Convert.ToDouble(value) / divisor;
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly MultiplicationConverter Instance = new MultiplicationConverter();
    }
}
