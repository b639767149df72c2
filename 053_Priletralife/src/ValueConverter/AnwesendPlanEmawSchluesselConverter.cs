/*
 * Passes a bound string through emawUi.EmawData in both directions: Convert returns
 * GetPlanAnwesenheitenDisplay for the value and ConvertBack returns GetPlanAnwesenheitenKey.
 */
namespace Priletra.life.ValueConverter
{
    [System.Windows.Data.ValueConversion(typeof(string), typeof(string))]
    public class AnwesendPlanEmawSchluesselConverter : System.Windows.Data.IValueConverter
    {
        private AnwesendPlanEmawSchluesselConverter()
        {
        }

        /// <summary>
        /// Created once at class initialisation; because both methods cast to string, a value of
        /// another type throws InvalidCastException, while null reaches the lookup.
        /// </summary>
        public static readonly AnwesendPlanEmawSchluesselConverter Instance = new AnwesendPlanEmawSchluesselConverter();

        public object Convert(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => emawUi.EmawData.GetPlanAnwesenheitenDisplay((string)value);

        public object ConvertBack(object value, System.Type targetType, object parameter, System.Globalization.CultureInfo culture) => emawUi.EmawData.GetPlanAnwesenheitenKey((string)value);
    }
}
