/*
 * A WPF multi-value converter that turns a course-location code into "code - display name". It
 * finds the location ID for the code in a dictionary that maps IDs to codes, then looks up the
 * address with that ID in the current client's address list.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Priletra.life.data.EntityClasses;

namespace Priletra.life {
    /// <summary>
    /// Konvertiert die BAMF-Kursortkennung (string bis 20 Zeichen) in den entsprechenden Kursort-Bezeichnung
    /// </summary>
    public class KursortkennungToKursortConverter : IMultiValueConverter {
        public static readonly KursortkennungToKursortConverter Instance = new KursortkennungToKursortConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // Without a current client, a null code or a values[1] that is not an int-to-string
            // dictionary, the result is an empty string.
            if (MainModule.ActMandant != null &&
                values[0] != null &&
                values[1] is Dictionary<int, string>) {
                string KursortKennung = values[0].ToString();

                Dictionary<int, string> KursortIDs = (Dictionary<int, string>)values[1];

                // Nur einen Eintrag als Ergebnis berücksichtigen
                var KursortIDEntry = KursortIDs.FirstOrDefault(x => x.Value == KursortKennung);

                // Key 0 counts as not found, so a location whose ID is 0 also gets the bare code.
                if (KursortIDEntry.Key != default(int)) {
                    // SingleOrDefault throws if more than one address has the ID, and it gives
                    // null when none has it.
                    FirmenAdressen Kursort = MainModule.ActMandant.Adressen
                        .SingleOrDefault(x => x.ID == KursortIDEntry.Key);

                    // For example, the dictionary {7: "ORT1"} with code "ORT1" finds address 7 and
                    // gives "ORT1 - " followed by its Anzeigename.
                    return (Kursort == null ? KursortKennung : $"{KursortKennung} - {Kursort.Anzeigename}") ?? "";
                }
                // Kein Eintrag gefunden --> KursortID = Kennung als string
                return KursortKennung ?? "";
            }

            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            return null;
        }
    }
}
