/*
 * Looks up the NameBundesland of the Listings.Länder entry whose ID equals the bound int. The
 * lookup runs on every conversion, and the way back leaves the source unchanged.
 */
using Priletra.life.Enumerations;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class NameBundeslandByLandIDConverter : IValueConverter
    {
        private static NameBundeslandByLandIDConverter _Instance;

        private NameBundeslandByLandIDConverter() { }

        public static NameBundeslandByLandIDConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new NameBundeslandByLandIDConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value != null && value is int)
            {
                int LandID = (int)value;
                // SingleOrDefault yields null when no entry has the ID and throws
                // InvalidOperationException when several do. Values that are not ints fall through
                // to null below.
                return Listings.Länder.Where(l => l.ID == LandID).Select(l => l.NameBundesland).SingleOrDefault();
            }
            return null;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
