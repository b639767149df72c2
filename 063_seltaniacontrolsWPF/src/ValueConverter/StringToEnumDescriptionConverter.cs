using System;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert einen Eingangswert in einen string und kann eine Enumeration zurückgeben welche den Namen als Beschreibung liefert.
	/// </summary>
	[ValueConversion(typeof(string), typeof(string))]
    public class StringToEnumDescriptionConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringToEnumDescriptionConverter()
        {
        }
        /// <summary>
        /// Konvertiert einen Eingangswert in einen string und kann eine Enumeration zurückgeben welche den Namen als Beschreibung liefert.
        /// </summary>
        /// <param name="value">der eingehende Wert.</param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Der Typ der Enumeration.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value != null)
            {
                if (parameter is Type EnumType)
                {
                    // The parameter must be an enum Type; a non-enum Type makes GetEnumValues
                    // throw.
                    foreach (var item in EnumType.GetEnumValues())
                    {
                        // Matching ignores case, and a member named with the prefix "code" also
                        // matches the bare value. Example: value "7x" matches a member named
                        // Code7X.
                        if (item.ToString().ToLower() == value.ToString().ToLower() || item.ToString().ToLower() == "code" + value.ToString().ToLower())
                        {
                            return EnumToDiscriptionAttributeConverter.Instance.Convert(item, targetType, parameter, culture);
                        }
                    }
                }
            }
            // When nothing matches, the raw value is shown unchanged.
            return value;
        }
        /// <summary>
        /// Nicht Implementiert.
        /// </summary>
        public object ConvertBack(object value, Type targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            // Always returns null.
            return null;
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static readonly StringToEnumDescriptionConverter Instance = new StringToEnumDescriptionConverter();
    }
}
