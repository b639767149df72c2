/*
 * Tests whether the runtime type of a bound value is the Type passed as the converter parameter or
 * derives from it.
 */
using System;
using System.Windows.Data;

namespace Raldero.Infrastructure.Converters
{
    [ValueConversion(typeof(object), typeof(bool))]
    public class TypeToBoolConverter : IValueConverter
    {
        private static TypeToBoolConverter _Instance;

        public TypeToBoolConverter()
        {

        }

        public static TypeToBoolConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TypeToBoolConverter();
                }
                return _Instance;
            }
        }

        public bool Invert { get; set; }

        public bool UseHiddenInstedOfCollapsed { get; set; }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A missing or non-Type parameter throws on every call, even when the value is null.
            if (!(parameter is Type))
            {
                throw new ArgumentException("Parameter is not System.Type.");
            }
            if (value == null)
            {
                return false;
            }
            // IsSubclassOf follows only the class chain, so no value matches an interface given as
            // the parameter. For example, a Button checked against Control gives true.
            return value.GetType() == (Type)parameter || value.GetType().IsSubclassOf((Type)parameter);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException("NullToVisibilityConverter does not support ConvertBack.");
        }
    }
}
