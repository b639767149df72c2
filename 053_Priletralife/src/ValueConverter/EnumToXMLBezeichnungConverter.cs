/*
 * Shows the XML description of an enum value through EnumFunctions.GetXMLEnumDescription. With a
 * Type as ConverterParameter, the value is read as an int and described within that enum;
 * otherwise it must be an Enum. Unlike EnumToBezeichnungConverter there is no catch, so a wrong
 * value type throws out of Convert.
 */
using System;
using System.Windows.Data;
using Priletra.life.Enumerations;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(Enum), typeof(string))]
  public class EnumToXMLBezeichnungConverter : IValueConverter
  {
    private EnumToXMLBezeichnungConverter() { }
      
    private static EnumToXMLBezeichnungConverter _Instance;
    public static EnumToXMLBezeichnungConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumToXMLBezeichnungConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (parameter != null && parameter is Type eparam)
      {
        return EnumFunctions.GetXMLEnumDescription((int)value, eparam);
      }
      return EnumFunctions.GetXMLEnumDescription((Enum)value);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
