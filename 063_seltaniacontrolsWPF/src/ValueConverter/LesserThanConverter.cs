using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob der Wert kleiner als der Parameter Wert ist.
	/// </summary>
    [ValueConversion(typeof(long), typeof(bool))]
    public class LesserThanConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private LesserThanConverter()
        {
        }

        /// <summary>
        /// Prüft ob der Wert kleiner als der Parameter Wert ist.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Each known type converts the parameter to its own type, so a string parameter such
            // as "5" works. A parameter that does not parse throws.
            if (value is decimal)
            {
                var decimalValue = (decimal)value;
                return decimalValue < System.Convert.ToDecimal(parameter);
            }

            if (value is float)
            {
                var floatValue = (float)value;
                return floatValue < System.Convert.ToSingle(parameter);
            }

            if (value is double)
            {
                var doubleValue = (double)value;
                return doubleValue < System.Convert.ToDouble(parameter);
            }

            if (value is int)
            {
                var intValue = (int)value;
                // An int comparison needs an integral parameter. "2.5" throws rather than being
                // rounded.
                return intValue < System.Convert.ToInt32(parameter);
            }

            if (value is long)
            {
                var longValue = (long)value;
                return longValue < System.Convert.ToInt64(parameter);
            }

            // The null check comes after the type tests; those tests are false for null, so the
            // order does not change the result.
            if (value == null)
            {
                return false;
            }

            // Any other type, such as short or byte, goes through decimal. Something that is not
            // convertible, for example arbitrary text, throws here.
            return System.Convert.ToDecimal(value) < System.Convert.ToDecimal(parameter);
        }

        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        /// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
        /// <param name="targetTypes">Typ des Rückgabewertes. </param>
        /// <param name="parameter">Dieser Wert wird derzeit nicht verwendet.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns>
        /// Gibt <see langword="null"/> zurück.
        /// </returns>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }

#pragma warning disable 1591
		/// <summary>
		///  Die Instanz die für die Bindung genutzt werden kann.
		/// </summary>
		public static readonly LesserThanConverter Instance = new LesserThanConverter();
#pragma warning restore 1591
    }
}
