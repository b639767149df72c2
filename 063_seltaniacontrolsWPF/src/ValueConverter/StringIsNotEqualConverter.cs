using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// vergleicht den nicht-lokale String.
	/// </summary>
	[ValueConversion(typeof(string), typeof(bool))]
    public class StringIsNotEqualConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringIsNotEqualConverter()
        {
        }
        /// <summary>
        /// vergleicht den nicht-lokale String.
        /// </summary>
        /// <param name="value"> nicht lokaler wert.</param>
        /// <param name="targetType">Typ der Rückgabe</param>
        /// <param name="parameter">Der Parameter welcher übergeben wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var sValue = value as string;
            var sParameter = parameter as string;

            // Null or a value that is not a string counts as "not equal", so the result is true.
            // This is not the exact negation of StringIsEqualConverter for those inputs.
            return sValue == null || sParameter == null || string.CompareOrdinal(sValue, sParameter) != 0;
        }
        /// <summary>
        /// Gibt den Parameter zurück, wenn der Wert <see langword="false"/> ist.
        /// </summary>
        /// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Der Parameter welcher übergeben wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only false writes the parameter back; true or other input gives null. A null
            // parameter throws.
            if ((value is bool) && !(bool)(value))
            {
                return parameter.ToString();
            }
            return null;
        }

		/// <summary>
		/// Instanz des Konverters
		/// </summary>
		public static readonly StringIsNotEqualConverter Instance = new StringIsNotEqualConverter();
    }
}
