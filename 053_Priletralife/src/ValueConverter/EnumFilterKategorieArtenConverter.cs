/*
 * Maps a database int column to the FilterKategorieArten enum and back, translating DBNull to null
 * on read and null to DBNull on write.
 */
using System;
using System.Windows.Data;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(int), typeof (FilterKategorieArten))]
  public class EnumFilterKategorieArtenConverter : IValueConverter
  {
    private EnumFilterKategorieArtenConverter() { }

    private static EnumFilterKategorieArtenConverter _Instance;
    public static EnumFilterKategorieArtenConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new EnumFilterKategorieArtenConverter();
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
      return (FilterKategorieArten)(int)value;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null)
      {
        // A cleared selection is written back as DBNull, so the database column becomes empty
        // rather than zero.
        return DBNull.Value;
      }

      return (int)value;
    }
  }
}
