/*
 * Maps a database int column to the LinkArten enum and back, translating DBNull to null on read
 * and null to DBNull on write.
 */
using System;
using System.Windows.Data;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(int), typeof(LinkArten))]
  public class EnumLinkArtenConverter : IValueConverter
  {
    private EnumLinkArtenConverter() { }

    private static EnumLinkArtenConverter _Instance;
    public static EnumLinkArtenConverter Instance
    {
      get
      {
        if (_Instance == null) 
          _Instance = new EnumLinkArtenConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == DBNull.Value)
      {
        return null;
      }
      // Expects a boxed int; any other value except DBNull, null included, makes the unboxing cast
      // throw.
      return (LinkArten)(int)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
      {
        // A cleared selection is stored as DBNull rather than zero.
        return DBNull.Value;
      }
      return (int)value;
    }
  }
}
