/*
 * Turns an Ereignisse entity into a display string: the ToString of MRF built from MassnahmeNr,
 * the literal " VZ ", then the Verfahrenszweig of TRF built from TraegerNr. Any other input gives
 * an empty string, and ConvertBack passes the value through unchanged.
 */
using System;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life.ValueConverter
{
  /// <summary>
  /// Convertor for Maßnahmenummer, Gültigkeit of EMAW --> VZ
  /// </summary>
  [ValueConversion(typeof(string), typeof(System.Collections.Generic.IEnumerable<string>))]
  public class EmawMaNrToSpecialStringConverter : IValueConverter
  {
    private EmawMaNrToSpecialStringConverter() { }
    
    private static EmawMaNrToSpecialStringConverter _Instance;
    public static EmawMaNrToSpecialStringConverter Instance
    {
      get
      {
        if (_Instance == null) { _Instance = new EmawMaNrToSpecialStringConverter(); }
        return _Instance;
      }
    }

    /// <summary>
    /// Convert an instance of Ereignisse
    /// Maßnahmenummer, Gültigkeit, VZ 
    /// </summary>
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The type pattern already rejects null, so null and every non-Ereignisse value fall through
      // to string.Empty.
      if (value != null && value is Ereignisse ereignis)
      {
        return (new MRF(ereignis.MassnahmeNr)).ToString() + " VZ " + (new TRF(ereignis.TraegerNr)).Verfahrenszweig;
      }
      return string.Empty;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return value; // unchanged
    }
  }
}
