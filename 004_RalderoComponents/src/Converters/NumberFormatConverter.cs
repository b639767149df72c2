/*
 * Formats numbers for display with a configurable composite format. As its own markup extension,
 * it can be created in XAML with DisplayFormat, NullText and NotANumberText set inline. Properties
 * set on the shared Instance apply wherever that instance is used.
 */
using System.Globalization;
using System.Windows.Data;
using System.Windows.Markup;
using Raldero.Infrastructure.Extensions;

namespace Raldero.Components.Converters
{
    [ValueConversion(typeof(double), typeof(string))]
    public class NumberFormatConverter : MarkupExtension, IValueConverter
    {
        private static NumberFormatConverter _Instance;

        public string NullText { get; set; }

        public override object ProvideValue(IServiceProvider serviceProvider)
        {
            return this;
        }

        public static NumberFormatConverter Instance => _Instance ?? (_Instance = new NumberFormatConverter());

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string resultValue;

            switch (value)
            {
                // The NaN checks must come before the IFormattable case. Double and float are
                // IFormattable and would otherwise be formatted instead of shown as
                // NotANumberText.
                case double doubleValue when double.IsNaN(doubleValue):
                case float floatValue when float.IsNaN(floatValue):
                    resultValue = NotANumberText;
                    break;
                case IFormattable formattable:
                {
                    var convertValue = formattable;
                    // Uses the binding culture; with the default "{0:N2}" and en-US, 1234.5
                    // becomes "1,234.50".
                    resultValue = string.Format(culture, DisplayFormat, convertValue);

                    break;
                }
                case string stringValue:
                {
                    var strValue = stringValue;

                    // Numeric strings are parsed as decimal in the same culture and formatted like
                    // numbers; other strings throw.
                    if (decimal.TryParse(strValue, culture, out var convertValue))
                    {
                        resultValue = string.Format(culture, DisplayFormat, convertValue);
                    }
                    else
                    {
                        throw new ArgumentException(
                            "Value must implement IFormattable (e.g. types Double, Decimal, Float etc.pp.)");
                    }

                    break;
                }
                case null:
                    // NullText has no initial value, so null displays as null unless NullText is
                    // set.
                    resultValue = NullText;
                    break;
                default:
                    throw new ArgumentException(
                        "Value must implement IFormattable (e.g. types Double, Decimal, Float etc.pp.)");
            }

            return resultValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }

        public string DisplayFormat { get; set; } = "{0:N2}";

        public string NotANumberText { get; set; } = "n/a";
    }
}
