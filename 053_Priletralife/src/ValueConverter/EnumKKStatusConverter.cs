/*
 * Maps an int to KrankenkasseStatus through EnumHelper.GetValue and back to an int. DBNull and
 * non-int input show as null, and null is written back as DBNull.
 */
using System;
using System.Windows.Data;
using Raldero.Infrastructure;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(int), typeof(KrankenkasseStatus))]
  public  class EnumKKStatusConverter : IValueConverter
  {
    private EnumKKStatusConverter() { }

    /// <summary>
    /// Created eagerly when the type is initialized, unlike the lazily created instances of the
    /// other converters here.
    /// </summary>
    public static readonly EnumKKStatusConverter Instance = new EnumKKStatusConverter();

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      int ival;
      if (value == DBNull.Value || !(value is int))
      {
        return null;
      }

      ival = (int)value;
      return EnumHelper<KrankenkasseStatus>.GetValue(ival);
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null) { return DBNull.Value; }
      // Convert.ToInt32 accepts the enum value or any convertible number, not only a boxed int.
      return System.Convert.ToInt32(value);
    }
  }
}
