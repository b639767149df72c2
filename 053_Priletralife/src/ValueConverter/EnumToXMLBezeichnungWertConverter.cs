/*
 * Lists enum members with their XML descriptions as Value/Description pairs. Without a parameter
 * it uses the bound value's own enum. With a Type parameter, the descriptions come from that enum,
 * sorted by member name, and each Value is the member of the bound value's enum that has the same
 * int.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using Priletra.life.Enumerations;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(Enum), typeof(System.Collections.Generic.IEnumerable<object>))]
  public class EnumToXMLBezeichnungWertConverter : IValueConverter
  {
    private EnumToXMLBezeichnungWertConverter() { }
      
    private static EnumToXMLBezeichnungWertConverter _Instance;
    public static EnumToXMLBezeichnungWertConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumToXMLBezeichnungWertConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (parameter == null) return value.GetType().GetEnumValues().Cast<object>().Select(f => new { Value = f, Description = ((Enum)f).GetXMLEnumDescription() });
      // Example: for a parameter member B = 2, Value is the bound enum's member equal to 2, or
      // null if none has it, and Description is B's XML text. Both enums need int as their
      // underlying type for the (int) unboxing.
      return ((Type)parameter).GetEnumValues().Cast<object>().OrderBy(f => f.ToString()).Select(f => new 
      { Value = value.GetType().GetEnumValues().Cast<object>().Where(w => (int)w == (int)f).FirstOrDefault(), Description = ((Enum)f).GetXMLEnumDescription() });
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
