using System;using System.Windows;using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
    /// <summary>
    /// Prüft ob der zurückgegebene Wert vom übergebenen Typ ist.
    /// </summary>
    [ValueConversion(typeof(object), typeof(Visibility))]
    public class IsFromTypeToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// instanzirt die klasse.
        /// </summary>
        private IsFromTypeToVisibilityConverter()
        {
        }

        /// <summary>
        /// Erstellt die Kompatibilität in Bezug auf vom Rückgabewert des Bindungsobjekts zum übergebenen Datentyp.
        /// </summary>
        /// <param name="value">Der vom <see cref="Binding.Path">Binding.Path</see>-Binding zurückgegebene Wert.
        /// </param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Über diesen Parameter wird der datentyp angegeben der geprüft werden soll.</param>
        /// <param name="culture">Der Standardgebietsschema.
        /// </param>
        /// <returns>
        /// <see cref="Visibility.Visible"/>, wenn der Wert vom im <paramref name="parameter"/>-Parameter angegebenen Typ ist, sonst <see cref="Visibility.Collapsed"/>.
        /// </returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Null and DBNull give Collapsed. A parameter that is no Type makes the cast throw.
            // Only the exact type or a derived class matches; an interface never does, since
            // IsSubclassOf does not look at implemented interfaces.
            if (value != null &&
                value != DBNull.Value &&
               (value.GetType() == (Type)parameter ||
               value.GetType().IsSubclassOf((Type)parameter)))
            {
                // The value matches the type given in the parameter.
                return Visibility.Visible;
            }
            return Visibility.Collapsed;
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
            // Always null; the target cannot feed a value back.
            return null;
        }

#pragma warning disable 1591
        /// <summary>
        ///  Die Instanz die für die Bindung genutzt werden kann.
        /// </summary>
        public static readonly IsFromTypeToVisibilityConverter Instance = new IsFromTypeToVisibilityConverter();
#pragma warning restore 1591
    }
}
