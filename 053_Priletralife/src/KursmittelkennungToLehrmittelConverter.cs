/*
 * A WPF multi-value converter that shows a course-material code together with the name of the
 * teaching material. It accepts the code as an int or as text that parses as an int and looks it
 * up against each item's InGeSchlüssel.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;

namespace Priletra.life {
    /// <summary>
    /// Konvertiert die BAMF-Kursmittelkennung (int INgeSchlüssel) in den entsprechenden Lehrmittel-Bezeichnung
    /// </summary>
    public class KursmittelkennungToLehrmittelConverter : IMultiValueConverter {
        public static readonly KursmittelkennungToLehrmittelConverter Instance = new KursmittelkennungToLehrmittelConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {

            // The local function only tests whether the text form of values[0] parses as an int;
            // the parsed value is thrown away.
            bool TryParse() {
                int test = 0;
                return int.TryParse(values[0]?.ToString(), out test);
            }

            // Text that does not parse as an int, such as "abc", or a values[1] that is not a list
            // of AuftraegeLehrmittel, yields an empty string.
            if ((values[0] is int || TryParse()) &&
                values[1] is IEnumerable<AuftraegeLehrmittel>) {
                // For example, a boxed int 42 is unboxed, and the string "42" is parsed again to
                // give 42.
                int KursmittelKennung = values[0] is int ? (int)values[0] : int.Parse(values[0].ToString());

                // Items with no InGeSchlüssel are skipped, and the first item whose key equals the
                // code wins.
                AuftraegeLehrmittel Lehrmittel = ((IEnumerable<AuftraegeLehrmittel>)(values[1]))
                        .FirstOrDefault(x => x.Lehrmittel.InGeSchlüssel.HasValue && x.Lehrmittel.InGeSchlüssel.Value == KursmittelKennung);

                // For example, 42 with a match gives "42 - " followed by the Bezeichnung, and
                // without a match it gives "42".
                return Lehrmittel == null ? $"{KursmittelKennung}" : $"{KursmittelKennung} - {Lehrmittel.Lehrmittel.Bezeichnung}";
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return null;
        }
    }
}
