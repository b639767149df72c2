using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
    /// <summary>
    /// Prüft ob der zurückgegebene Wert vom übergebenen Typ ist.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class IsFromTypeConverter : IValueConverter
    {
        /// <summary>
        /// instanzirt die klasse.
        /// </summary>
        private IsFromTypeConverter()
        {
        }

        /// <summary>
        /// Prüft ob der zurückgegebene Wert vom übergebenen Typ ist.
        /// </summary>
        /// <param name="value">Der vom <see cref="Binding.Path">Binding.Path</see>-Binding zurückgegebene Wert.
        /// </param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft
        /// Child Binding ist in diesem Fall System.Boolean</param>
        /// <param name="parameter">Über diesen Parameter wird der datentyp angegeben der geprüft werden soll.</param>
        /// <param name="culture">Der Standardgebietsschema.
        /// </param>
        /// <returns>
        /// Gibt <see langword="true"/> zurück, wenn der Wert vom im <paramref name="parameter"/>-Parameter angegebenen Typ ist.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and DBNull count as no type, so the result is false before the cast runs. The
            // parameter must be a Type; a value that is no Type makes the cast throw. Exact type
            // or any subclass matches, but an interface given as parameter never matches, because
            // IsSubclassOf follows only the base class chain.
            return value != null && value != DBNull.Value && ((value.GetType() == (Type)parameter) || value.GetType().IsSubclassOf((Type)parameter));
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
            // Returns null for every input, so a two-way binding writes null back to its source.
            return null;
        }

#pragma warning disable 1591
        /// <summary>
        ///  Die Instanz die für die Bindung genutzt werden kann.
        /// </summary>
        public static readonly IsFromTypeConverter Instance = new IsFromTypeConverter();
#pragma warning restore 1591
    }
}
