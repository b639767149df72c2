using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
namespace seltania.controlsWPF.ValueConverter
{
	/// <summary>
	/// Konvertiert einen String in eine Liste welche durch parameter geteilt wird.
	/// </summary>
	[ValueConversion(typeof(string), typeof(List<string>))]
    public class StringToListConverter : IValueConverter
    {
        /// <summary>
        /// Private so that every binding uses the shared Instance.
        /// </summary>
        private StringToListConverter()
        {
        }
        /// <summary>
        /// Konvertiert einen String in eine Liste welche durch parameter geteilt wird.
        /// </summary>
        /// <param name="value">Der String welcher geteilt werden soll.</param>
        /// <param name="targetType">Der Typ der Ziel-Eigenschaft.</param>
        /// <param name="parameter">Der Wert welcher übergeben wird und bestimmt wodurch geteilt werden soll.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (string.IsNullOrEmpty(value?.ToString()))
            {
                // Empty input gives an empty List of object, while normal input gives a List of
                // string, so the element type differs.
                return new List<object>();
            }

            var theString = value.ToString();

            // With no parameter, the separator is ", ". Example: "a, b,, c" gives a, b and c after
            // empty parts are removed.
            string[] sepString = new string[] { parameter?.ToString() ?? ", " };

            // Parts are not trimmed. With the default separator, "a,b" stays one entry.
            return theString.Split(sepString, StringSplitOptions.RemoveEmptyEntries).ToList();
        }
        /// <summary>
        /// Fügt die Liste mit dem im Parameter übergebenen Trennzeichen zu einem String zusammen.
        /// </summary>
        /// <param name="value">Der <see cref="P:System.Windows.Data.Binding.Target"/>-Eigenschaft des Bindungsobjekt.</param>
        /// <param name="targetType">Typ des Rückgabewertes.</param>
        /// <param name="parameter">Das Trennzeichen.</param>
        /// <param name="culture">Der Standardgebietsschema.</param>
        /// <returns></returns>
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Any sequence of reference-typed items is joined back, so both the List of string
            // and the empty List of object made by Convert go through.
            if (!(value is IEnumerable<object> theList))
            {
                return null;
            }
            string seperator = parameter?.ToString() ?? ", ";
            return string.Join(seperator, theList);
        }

		/// <summary>
		/// Eine Instanz auf den Konverter.
		/// </summary>
		public static StringToListConverter Instance = new StringToListConverter();
    }
}
