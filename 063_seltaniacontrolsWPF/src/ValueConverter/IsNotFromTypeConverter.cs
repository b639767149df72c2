using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
    /// <summary>
    /// Prüft ob der zurückgegebene Wert nicht vom übergebenen Typ ist.
    /// </summary>
    [ValueConversion(typeof(object), typeof(bool))]
    public class IsNotFromTypeConverter : IValueConverter
    {
        /// <summary>
        /// instanzirt die klasse.
        /// </summary>
        private IsNotFromTypeConverter()
        {
        }

        /// <summary>
        /// Prüft ob der zurückgegebene Wert nicht vom übergebenen Typ ist.
        /// </summary>
        /// <param name="value">Der vom <see cref="Binding.Path">Binding.Path</see>-Binding zurückgegebene Wert.
        /// </param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft
        /// Child Binding ist in diesem Fall System.Boolean</param>
        /// <param name="parameter">Über diesen Parameter wird der datentyp angegeben der geprüft werden soll.</param>
        /// <param name="culture">Der Standardgebietsschema.
        /// </param>
        /// <returns>
        /// Gibt <see langword="true"/> zurück, wenn der Wert nicht vom im <paramref name="parameter"/>-Parameter angegebenen Typ ist.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The exact negation of IsFromTypeConverter. Null and DBNull give true. A parameter
            // that is no Type throws when the value is non-null. Interfaces never count as
            // matching.
            return value == null ||
                   value == DBNull.Value ||
                   (value.GetType() != (Type)parameter &&
                   !value.GetType().IsSubclassOf((Type)parameter));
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
        public static readonly IsNotFromTypeConverter Instance = new IsNotFromTypeConverter();
#pragma warning restore 1591
    }
}
