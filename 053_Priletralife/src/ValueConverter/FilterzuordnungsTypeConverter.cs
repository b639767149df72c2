/*
 * Classifies a collection of TeilnehmerFilterzuordnung entries by the first kind of assignment
 * found, in the order Mandant, Auftrag, Standort, returning 1, 2 or 3. It returns 0 when none of
 * these IDs is set, including for an empty collection. ConvertBack does nothing.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Data;
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;

namespace Priletra.life.ValueConverter
{
  public class FilterzuordnungsTypeConverter : IValueConverter
  {
    private FilterzuordnungsTypeConverter() { }
      
    private static FilterzuordnungsTypeConverter _Instance;
    public static FilterzuordnungsTypeConverter Instance
    {
      get
      {
        if (_Instance == null)
          _Instance = new FilterzuordnungsTypeConverter();
        return _Instance;
      }
    }

    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      // The cast requires an ICollection of these entries; a null value throws in the first Where.
      var zuordnung = (ICollection<TeilnehmerFilterzuordnung>)value;
      // The check order sets the priority: a list with both a Mandant entry and a Standort entry
      // returns 1.
      if (zuordnung.Where(z => z.MandantID != null).Any()) return 1;
      if (zuordnung.Where(z => z.AuftragID != null).Any()) return 2;
      if (zuordnung.Where(z => z.StandortID != null).Any()) return 3;
      return 0;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      return Binding.DoNothing;
    }
  }
}
