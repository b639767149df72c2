using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life
{
    /// <summary>
    /// Wandelt den Schlüssel des Bundeslandes (zB '08') in den Namen (zb 'Baden-Württemberg')
    /// </summary>
    /// <remarks>
    /// Benutzung wie im Beispiel
    /// <code>"{Binding Stammdaten.Straße, Converter={x:Static local:BundeslandAuskunftConverter.Instance}}"</code>
    /// </remarks>
    [ValueConversion(typeof(string), typeof(string))]
    public class BundeslandAuskunftConverter : IValueConverter
    {
        private static BundeslandAuskunftConverter _Instance;
        private BundeslandAuskunftConverter()
        {
        }

        /// <summary>
        /// Created lazily on first access; the binding uses this one shared instance, since the
        /// constructor is private.
        /// </summary>
        public static BundeslandAuskunftConverter Instance
        {
            get
            {
                if (_Instance == null)
                {
                    _Instance = new BundeslandAuskunftConverter();
                }
                return _Instance;
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null shows nothing in the form.
            if (value == null) return null;

            // 99 ist der Wert für Ausland
            if (value.ToString() == "99") return null;

            // Only an exact string match on the key counts, so "8" does not find "08". A key with
            // no entry in Bundesländer yields null, like an empty value.
            return Priletra.life.Enumerations.Listings.Bundesländer.Where(y => y.Schlüssel == value.ToString()).FirstOrDefault()?.Name;
        }

        /// <summary>
        /// Name-to-key conversion is not supported; a two-way binding receives null.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return null;
        }
    }
}
