/*
 * Lists the Ort of every Listings.Postleitzahlen entry whose PLZ equals the bound string, so one
 * postal code can offer several places.
 */
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(string), typeof(IEnumerable<string>))]
    public class PlzToOrtListConverter : IValueConverter
    {
        private static PlzToOrtListConverter _Instance;

        private PlzToOrtListConverter() { }

        public static PlzToOrtListConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new PlzToOrtListConverter();
                }

                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A new list is returned in every case. It is empty when
            // App.Settings.AutoDeterminatePostalCodes is off, when the value is null or not a
            // string, or when no entry matches.
            List<string> returns = new List<string>();
            if (App.Settings.AutoDeterminatePostalCodes && value != null && value is string)
            {
                // This is exact, case-sensitive string equality, so surrounding spaces prevent any
                // match.
                returns.AddRange(Listings.Postleitzahlen.Where(x => x.PLZ == value.ToString()).Select(x => x.Ort).ToList());
            }

            return returns;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
