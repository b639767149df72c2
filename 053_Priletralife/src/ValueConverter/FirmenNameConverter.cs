/*
 * Shows a FirmennameType as one string by calling its ToString with " " as the argument. Null
 * becomes an empty string, and any other type returns a fixed error text instead of throwing.
 */
using System;
using System.Windows.Data;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(FirmennameType), typeof (string))]
    public class FirmenNameConverter : IValueConverter
    {
      private FirmenNameConverter() { }

      private static FirmenNameConverter _Instance;
      public static FirmenNameConverter Instance
      {
        get
        {
          if (_Instance == null)
            _Instance = new FirmenNameConverter();
          return _Instance;
        }
      }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            var result = string.Empty;
            if (value == null) return result;
            // The exact type comparison also rejects subclasses, so only a FirmennameType itself
            // is formatted.
            if (value.GetType() != typeof(FirmennameType)) return "CONVERTING EROOR (DataType)";
            return ((FirmennameType)value).ToString(" ");
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
          return Binding.DoNothing;
        }
    }
}
