using Raldero.Infrastructure.Extensions;
using System;
using System.Windows.Data;

namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Prüft ob der Eingehende Wert größer als der im parameter übergebene ist.
	/// </summary>
	[ValueConversion(typeof(double), typeof(bool))]
    public class IsGreaterThanConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private IsGreaterThanConverter()
        {
        }
        /// <summary>
        /// Prüft ob der Eingehende Wert größer als der im parameter übergebene ist.
        /// </summary>
        /// <param name="value">Der Wert welcher im Parameter übergeben wird.</param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Der Wert welcher übergeben wird.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return parameter != null && value != null && value.ToDouble() > parameter.ToDouble();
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
		public static IsGreaterThanConverter Instance = new IsGreaterThanConverter();
    }
}
