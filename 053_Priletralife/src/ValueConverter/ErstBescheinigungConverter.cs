/*
 * Turns an AnwesenheitAUB entry into its certificate label, and null or DBNull into "N/A".
 * ConvertBack maps "Erstbescheinigung" to true and every other label, "Kind krank" included, to
 * false; "N/A", null and DBNull become null.
 */
using System;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;

namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(bool), typeof(string))]
  public class ErstBescheinigungConverter : IValueConverter
  {
    private ErstBescheinigungConverter() { }

    private static ErstBescheinigungConverter _Instance;
    public static ErstBescheinigungConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new ErstBescheinigungConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || value == DBNull.Value) return "N/A";

      var entry = (AnwesenheitAUB)value;
      // KindKrank takes precedence over the Erstbescheinigung flag, and a null KindKrank counts as
      // false.
      if (entry.KindKrank != null && entry.KindKrank.Value)
        return "Kind krank";

      return entry.Erstbescheinigung ? "Erstbescheinigung" : "Folgebescheinigung";
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      if (value == null || value == DBNull.Value || (string)value == "N/A") return null;
      return (string) value == "Erstbescheinigung" ? (object) true : (object) false;
    }
  }
}
