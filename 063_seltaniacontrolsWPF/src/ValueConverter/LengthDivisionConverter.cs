using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konventiert länge, welche im Parameter übergeben wird.
	/// </summary>
	[ValueConversion(typeof(double), typeof(double))]
    public class LengthDivisionConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private LengthDivisionConverter()
        {
        }


        /// <summary>
        ///  Konventiert Breite und Höhe für comboboxen mit vielen einträgen.
        /// </summary>
        /// <param name="value">Der Wert als typ int, double, float oder decimal.</param>
        /// <param name="targetType"> Der Rückgabewert.</param>
        /// <param name="parameter">Divisor und Mindestwert, getrennt durch ';'.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns>Die Konventierte länge.</returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null && parameter != null)
            {
                string paramtype = parameter?.ToString();
                // The parameter has the form "divisor;minimum", parsed with the current culture,
                // for example "2;100". A missing second part or text that is not a number throws.
                double Divisor = double.Parse(paramtype.Split(';')[0]);
                double Multiplikator = double.Parse(paramtype.Split(';')[1]);

                if (value is int)
                {
                    // The value is divided only if the result stays at or above the minimum.
                    // Example with "2;100": 300 gives 150, while 150 stays 150 because 75 is below
                    // 100.
                    if ((int)value / Divisor >= Multiplikator)
                        return (int)value / Divisor;
                    // When the value is not divided it keeps its input type, but when divided it
                    // comes back as double.
                    return (int)value;
                }
                if (value is double)
                {
                    if ((double)value / Divisor >= Multiplikator)
                        return (double)value / Divisor;
                    return (double)value;
                }
                if (value is float)
                {
                    if ((float)value / Divisor >= Multiplikator)
                        return (float)value / Divisor;
                    return (float)value;
                }
                if (value is decimal)
                {
                    // Decimal is compared as double, and the divided result is a double. An
                    // undivided decimal stays a decimal.
                    if ((double)(decimal)value / Divisor >= Multiplikator)
                        return (double)(decimal)value / Divisor;
                    return (decimal)value;
                }
            }

            // Types other than int, double, float and decimal, and any null, pass through
            // unchanged.
            return value;
        }

        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly LengthDivisionConverter Instance = new LengthDivisionConverter();
    }
}
