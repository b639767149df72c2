/*
 * Turns a comma-separated string of numeric IDs into a comma-joined list of names. The names come
 * from a dictionary that is copied from Listings.Markierungen on the first string conversion and
 * reused afterwards. Converting back leaves the source untouched.
 */
using Priletra.life.Enumerations;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter
{
    [ValueConversion(typeof(string), typeof(string))]
    public class MarkierungToTextConverter : IValueConverter
    {
        private static MarkierungToTextConverter _Instance;
        /// <summary>
        /// Stays null until the first string conversion, so later changes to Listings.Markierungen
        /// are not seen by this instance.
        /// </summary>
        private Dictionary<int, string> Markierungen;

        private MarkierungToTextConverter() { }

        public static MarkierungToTextConverter Instance { get { return _Instance ?? (_Instance = new MarkierungToTextConverter()); } }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value is string MarkierungenString)
            {
                // Pieces that are not integers become 0, so "3,x,1" yields {3, 0, 1}, and an entry
                // with ID 0 would match the x.
                int[] MarkierungsIDs = MarkierungenString.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(x =>
                {
                    int i;
                    return int.TryParse(x, out i) ? i : 0;
                }).ToArray();

                InitializeMarkierungen();

                // Names come out in dictionary order, not input order, and a repeated ID gives one
                // name. An empty input string gives an empty string.
                return String.Join(", ", Markierungen.Where(x => MarkierungsIDs.Contains(x.Key)).Select(x => x.Value));
            }
            else
            {
                return null;
            }
        }

        private void InitializeMarkierungen()
        {
            if (Markierungen == null)
            {
                Markierungen = Listings.Markierungen.ToDictionary(x => x.ID, x => x.Bezeichnung);
            }
        }

        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return Binding.DoNothing;
        }
    }
}
