/*
 * Produces a display label for a Traeger's target database. For the "seltania" provider it
 * extracts the database and server names from the connection string with two patterns held on
 * RoutingViewModel. For any other provider it shows the provider name with only the first letter
 * upper-case.
 */
using Priletra.emaw.data.EntityClasses;

using System;
using System.Text.RegularExpressions;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(Traeger), typeof(string))]
    public class TraegerToDBNameConverter : IValueConverter
    {
        private TraegerToDBNameConverter() { }

        private static TraegerToDBNameConverter _Instance;
        public static TraegerToDBNameConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new TraegerToDBNameConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A null or non-Traeger value gets the fallback text instead of an exception.
            if ((value == null) || !(value is Traeger))
                return ("Konnte nicht ermittelt werden");

            Traeger t = (Traeger)value;

            // For provider "seltania" (any case) the database and server names are read from
            // capture group 1 of the two patterns applied to the connection string.
            if (t.ZielProvider.Provider.ToLower() == "seltania")
            {
                Match match1 = RoutingViewModel.dbname.Match(t.DBVerbindung);
                Match match2 = RoutingViewModel.servername.Match(t.DBVerbindung);

                // Each part falls back on its own. Example: a database name that matches while the
                // server pattern does not gives "<name> [Server: konnte nicht ermittelt werden]".
                return ((match1.Success && (match1.Groups.Count > 1) ? match1.Groups[1].Value : "Konnte nicht ermittelt werden")
                        + " [Server: " + (match2.Success && (match2.Groups.Count > 1) ? match2.Groups[1].Value : "konnte nicht ermittelt werden") + "]");
            }
            else
            {
                // Example: "MSSQL" becomes "Mssql". A one-character name gives just that letter
                // upper-cased, and an empty name throws from Substring(0, 1).
                return ((t.ZielProvider.Provider.Substring(0, 1).ToUpper()) + (t.ZielProvider.Provider.Substring(1).ToLower()));
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
