/*
 * Shows the description text of an enum value through EnumFunctions.GetEnumDescription. When the
 * binding passes a Type as ConverterParameter, the value is read as an int and described within
 * that enum type, which lets int columns show enum text. Any exception, including a failed cast,
 * yields the text "Error". ConvertBack does nothing.
 */
using System;
using System.Windows.Data;
using Priletra.life.Enumerations;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(Enum), typeof(System.Collections.Generic.IEnumerable<object>))]
  public class EnumToBezeichnungConverter : IValueConverter
  {
    private EnumToBezeichnungConverter() { }
      
    private static EnumToBezeichnungConverter _Instance;
    public static EnumToBezeichnungConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumToBezeichnungConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      try
      {
        // The parameter path needs a boxed int; the plain path needs an Enum instance.
        if (parameter != null && parameter is Type eparam)
        {
          return EnumFunctions.GetEnumDescription((int)value, eparam);
        }
        return EnumFunctions.GetEnumDescription((Enum)value);
      }
      catch (Exception)
      {
        return "Error";
      }

    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
