/*
 * Resolves a process status ID to its Bezeichnung from the VorgängeStatus listing in the same way
 * as the work-step status converter. ConvertBack returns Binding.DoNothing, so the source is never
 * written.
 */
using Priletra.life.data.EntityClasses;
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Priletra.life.ValueConverter {
    [ValueConversion(typeof(int), typeof(string))]
    public class VorgängeStatusIDToBezeichnungConverter : IValueConverter {
        private static VorgängeStatusIDToBezeichnungConverter _Instance;
        public static VorgängeStatusIDToBezeichnungConverter Instance {
            get {
                if (_Instance == null) {
                    _Instance = new VorgängeStatusIDToBezeichnungConverter();
                }
                return _Instance;
            }
        }
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture) {
            if (value != null) {
                // Null and 0 give an empty string, and any other value must be a boxed int.
                if ((int)value != 0) {
                    // For example, ID 5 with no entry gives "Status nicht vorhanden", and
                    // duplicate IDs make SingleOrDefault throw InvalidOperationException.
                    return Priletra.life.Enumerations.Listings.VorgängeStatus
                        .Where(s => s.ID == (int)value)
                        .Select(s => s.Bezeichnung)
                        .DefaultIfEmpty("Status nicht vorhanden")
                        .SingleOrDefault();
                } else {
                    return string.Empty;
                }
            }else {
                return string.Empty;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture) {
            return Binding.DoNothing;
        }
    }
}
