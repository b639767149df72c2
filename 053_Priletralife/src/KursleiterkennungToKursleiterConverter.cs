/*
 * A WPF multi-value converter that turns a course-leader code into "code - name". It does this by
 * searching a list of responsibility records for the employee whose trimmed Kursleiter2 reference
 * number equals the code.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

using Priletra.life.data.EntityClasses;

namespace Priletra.life {
    /// <summary>
    /// Konvertiert die Kursleiterkennung (String) in den entsprechenden Kursleiter (AuftraegeZusätändigkeiten)
    /// </summary>
    public class KursleiterkennungToKursleiterConverter : IMultiValueConverter {
        public static readonly KursleiterkennungToKursleiterConverter Instance = new KursleiterkennungToKursleiterConverter();

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture) {
            // values[0] holds the code and values[1] holds the list; a null code or a list of
            // another type yields an empty string.
            if (values[0] != null &&
                values[1] is IEnumerable<AuftraegeZustaendigkeiten>) {
                string LehrkraftKennung = values[0].ToString();
                // Takes the first record whose employee's Kursleiter2 reference number, after
                // trimming, equals the code exactly; a null reference number never matches.
                var Lehrkraft = ((IEnumerable<AuftraegeZustaendigkeiten>)(values[1]))
                        .Where(d => LehrkraftKennung == MainModule.GetReferenzNr<Mitarbeiter>(Raldero.Types.Enums.RefNrArten.Kursleiter2, d.Mitarbeiter)?.Trim())
                        .FirstOrDefault();

                // For example, code "K12" with a match gives "K12 - " followed by the name in
                // NachnameVorname format, and without a match it gives just "K12".
                return (Lehrkraft == null ? LehrkraftKennung : $"{LehrkraftKennung} - {Lehrkraft.Mitarbeiter.Name.ToString(Priletra.life.data.ValueTypeClasses.NameType.NameFormat.NachnameVorname)}") ?? "";
            }
            return string.Empty;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture) {
            // Returns null, so the conversion works in one direction only.
            return null;
        }
    }
}
