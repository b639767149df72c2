using System;
using System.Windows.Data;
using Priletra.life.emawUi;

// ReSharper disable once CheckNamespace
namespace Priletra.life.ValueConverter
{
  [ValueConversion(typeof(string),typeof(string))]
  public class EreignisnameEmawConverter : IValueConverter
  {
    private EreignisnameEmawConverter() { }

    public static readonly EreignisnameEmawConverter Instance = new EreignisnameEmawConverter();

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var result = string.Empty;
      // value EMAW value (e.g. 'EinBerufsstart') to witch it will convert is the Displayname 'Erster Tag derBerufstätigkeit
      if (value == null) return result;
      // Maps an EMAW type code to its display name. Null gives an empty string.
      return EmawData.ArtToText(value.ToString());
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The display text is never mapped back to a code.
      return null;
    }
  }
}
