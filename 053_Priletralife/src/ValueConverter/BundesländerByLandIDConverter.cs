/*
 * Filters the Bundesländer listing down to the entries whose LandID equals the bound int. The
 * lookup is read-only, and writing back does nothing.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(IEnumerable<Bundeslaender>))]
    public class BundesländerByLandIDConverter : IValueConverter
    {

        private static BundesländerByLandIDConverter _Instance;
        public static BundesländerByLandIDConverter Instance
        {
            get
            {
                if (_Instance == null) _Instance = new BundesländerByLandIDConverter();
                return _Instance;
            }
        }

        private BundesländerByLandIDConverter()
        {
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value is int i)
            {
                var LandID = i;
                // ToList returns a fresh snapshot on each call. An ID with no matching states
                // yields an empty list, not null.
                return Listings.Bundesländer.Where(l => l.LandID == LandID).ToList();
            }
            // Non-int input, including null, gives null instead of a list.
            return null;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
