/*
 * Looks up the Bezeichnung of the record whose ID matches the bound integer, searching a list that
 * is passed as the converter parameter.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using static Priletra.life.Enumerations.Listings;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class GetSchulabschlussConverter : IValueConverter
    {
        private static GetSchulabschlussConverter _Instance;

        private GetSchulabschlussConverter()
        {

        }

        public static GetSchulabschlussConverter Instance => _Instance ?? (_Instance = new GetSchulabschlussConverter());

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // If the value is not an int, or the parameter is null or neither of the two expected
            // kinds, the result is null.
            if(value != null && value is int && parameter != null)
            {
                // A CollectionViewSource is searched through its Source and skips deleted entries.
                // A plain list is searched as it is, with no deletion filter. An ID with no match
                // yields null from FirstOrDefault.
                if(parameter is CollectionViewSource)
                    return ((IEnumerable<Schulabschluesse>)((CollectionViewSource)parameter).Source).Where(v => !v.TechDaten.Geloescht && v.ID == (int)value).Select(v => v.Bezeichnung).FirstOrDefault();
                else if (parameter is IEnumerable)
                    return ((IEnumerable<Schulabschluss>)parameter).Where(v => v.ID == (int)value).Select(v => v.Bezeichnung).FirstOrDefault();
            }

            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
