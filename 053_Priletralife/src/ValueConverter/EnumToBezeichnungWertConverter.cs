/*
 * Lists every member of the bound value's enum type as anonymous objects pairing the enum value
 * itself with its description, as an item source. Only the value's type matters, not which member
 * it is, and the value must not be null. ConvertBack does nothing.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Priletra.life.Enumerations;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(Enum), typeof(System.Collections.Generic.IEnumerable<object>))]
  public class EnumToBezeichnungWertConverter : IValueConverter
  {
    private EnumToBezeichnungWertConverter() { }
      
    private static EnumToBezeichnungWertConverter _Instance;
    public static EnumToBezeichnungWertConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumToBezeichnungWertConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Value keeps the enum type, unlike the int values produced by
      // EnumToBezeichnungIntWertConverter.
      return value.GetType().GetEnumValues().Cast<object>().Select(f => new { Value = f, Description = ((Enum)f).GetEnumDescription() });
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
