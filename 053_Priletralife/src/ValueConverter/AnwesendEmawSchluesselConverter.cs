/*
 * Passes a bound string through emawUi.EmawData in both directions: Convert returns
 * GetAnwesenheitenDisplay for the value and ConvertBack returns GetAnwesenheitenKey.
 */
namespace Priletra.life.ValueConverter
{
    [System.Windows.Data.ValueConversion(typeof(string), typeof(string))]
    public class AnwesendEmawSchluesselConverter : System.Windows.Data.IValueConverter
    {
        private AnwesendEmawSchluesselConverter()
        {
        }

        /// <summary>
        /// The private constructor makes this field the way to obtain an instance; a non-string
        /// value fails the cast in either method.
        /// </summary>
        public static readonly AnwesendEmawSchluesselConverter Instance = new AnwesendEmawSchluesselConverter();

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => emawUi.EmawData.GetAnwesenheitenDisplay((string)value);

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => emawUi.EmawData.GetAnwesenheitenKey((string)value);
    }
}
