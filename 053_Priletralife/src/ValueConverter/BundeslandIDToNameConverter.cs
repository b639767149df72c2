/*
 * Resolves a numeric Bundesland ID to the Name of the matching entry in Listings.Bundesländer for
 * display, and never writes back.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using System;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(int), typeof(string))]
    public class BundeslandIDToNameConverter : IValueConverter
    {
        private static BundeslandIDToNameConverter _Instance;
        public static BundeslandIDToNameConverter Instance
        {
            get
            {
                if (_Instance == null) _Instance = new BundeslandIDToNameConverter();
                return _Instance;
            }
        }

        private BundeslandIDToNameConverter()
        {

        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // id is assigned on both success paths: directly from an int, or by TryParse from a
            // string such as "7". A string like "x", or any other type, returns null before the
            // lookup.
            int id;
            if (value is int i)
            {
                id = i;
            }
            else if (value is string s && Int32.TryParse(s, out id))
            {
                //do nothing extra, success will be handled in return statement
            }
            else
            {
                return null;
            }
            // FirstOrDefault takes the first entry with that ID. An unknown ID gives null rather
            // than throwing.
            return Listings.Bundesländer.FirstOrDefault(x => x.ID == id)?.Name;
        }
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
