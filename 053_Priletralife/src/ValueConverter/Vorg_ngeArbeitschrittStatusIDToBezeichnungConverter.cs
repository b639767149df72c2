/*
 * Looks up the display name of a work-step status ID in the VorgängeArbeitsschritteStatus listing
 * for one-way bindings, and ConvertBack leaves the source untouched.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(int), typeof(string))]
    public class VorgängeArbeitschritteStatusIDToBezeichnungConverter : IValueConverter {
        private static VorgängeArbeitschritteStatusIDToBezeichnungConverter _Instance;
        public static VorgängeArbeitschritteStatusIDToBezeichnungConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new VorgängeArbeitschritteStatusIDToBezeichnungConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value != null) {
                // The value must be a boxed int. Null and 0 both mean no status and give an empty
                // string rather than the fallback text.
                if ((int)value != 0) {
                    // An ID missing from the listing yields "Status nicht vorhanden" through
                    // DefaultIfEmpty, while two entries with the same ID make SingleOrDefault
                    // throw.
                    return Priletra.life.Enumerations.Listings.VorgängeArbeitsschritteStatus
                        .Where(s => s.ID == (int)value)
                        .Select(s => s.Bezeichnung)
                        .DefaultIfEmpty("Status nicht vorhanden")
                        .SingleOrDefault();
                }
                else {
                    return string.Empty;
                }
            }
            else {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
