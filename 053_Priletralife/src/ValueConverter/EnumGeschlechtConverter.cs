/*
 * Converts between an int and the Geschlecht enum. A value of any other type, null included,
 * becomes null in both directions.
 */
using System;
using System.Windows.Data;
using Raldero.Types.Enums;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(int), typeof(Geschlecht))]
  public class EnumGeschlechtConverter : IValueConverter
  {
    private EnumGeschlechtConverter() { }

    private static EnumGeschlechtConverter _Instance;
    public static EnumGeschlechtConverter Instance { get { return _Instance ?? (_Instance = new EnumGeschlechtConverter()); } }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value is int ? (Geschlecht) ((int) value) : null;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // Accepts either the enum or a plain int, so both kinds of selected value are written back
      // as int.
      return value is Geschlecht ? (int) ((Geschlecht) value) : (value is int ? ((int)value) : (object) null);
    }
  }
}
