using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
    /// <summary>
    /// Prüft ob der Rückgabewert ein generischer Typ ist.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class IsGenericTypeConverter : IValueConverter
    {
        /// <summary>
        /// instanzirt die klasse.
        /// </summary>
        private IsGenericTypeConverter()
        {
        }

        /// <summary>
        /// Prüft ob der Rückgabewert ein generischer Typ ist.
        /// </summary>
        /// <param name="value">Der vom <see cref="Binding.Path">Binding.Path</see>-Binding zurückgegebene Wert.
        /// </param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft
        /// Child Binding ist in diesem Fall System.Boolean</param>
        /// <param name="parameter">Dieser Wert wird derzeit ignoriert.</param>
        /// <param name="culture">Der Standardgebietsschema.
        /// </param>
        /// <returns>
        /// Gibt <see langword="true"/> wenn der Typ generisch ist oder<see langword="false"/> zurück.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A Type passed as the value is checked itself, not its runtime type. Without that
            // split, every Type object would be checked as System.Type (its runtime class), which
            // is never generic. Example: typeof(List<int>) gives true. A List<int> instance also
            // gives true, through GetType().
            return value != null &&
                  value != DBNull.Value &&
                 ((value is Type && ((Type)value).IsGenericType) ||
                 (!(value is Type) && value.GetType().IsGenericType));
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
        public static readonly IsGenericTypeConverter Instance = new IsGenericTypeConverter();
#pragma warning restore 1591
    }
}
