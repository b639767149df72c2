/*
 * Marks most members of an internal library-kind enum with the nested attribute, and computes
 * once, on first read, the integer values of every marked member. The attribute class also holds
 * the static cache and the lock that guards it, so the first caller fills the list and later
 * callers reuse it. Members without the attribute never appear in the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Priletra.sdk.DataAccess
{
    public class DokumentKategorie
    {
        public class Pay : Attribute
        {
            /// <summary>
            /// Stays null until the first read of Libraries; once filled it is never reset.
            /// </summary>
            private static IEnumerable<int> _Libraries;
            public static IEnumerable<int> Libraries
            {
                get
                {
                    lock (_LibrariesSync)
                    {
                        if (_Libraries == null)
                        {
                            // IsLiteral keeps only the enum constants and drops the enum's
                            // instance value field; ToArray runs the query once so the cache holds
                            // fixed values. Example: None (0) and Mitarbeiter (1) are marked and
                            // included, TeilnehmerStandardPfade (3) is not.
                            _Libraries = typeof(InterneBibliotheksarten).GetRuntimeFields().Where(field => field.IsLiteral &&
                                                                                                           field.IsDefined(typeof(Pay))).Select(field => Convert.ToInt32(field.GetValue(null))).ToArray();
                        }
                    }
                    return _Libraries;
                }
            }

            private static Object _LibrariesSync = new Object();
        }
        public enum InterneBibliotheksarten
        {
            [Pay]
            None = 0,
            [Pay]
            Mitarbeiter = 1,
            [Pay]
            Teilnehmer = 2,
            /// <summary>
            /// Unmarked members (3, 9, 18, 23, 25, 26, 27, 99) are left out of Libraries.
            /// </summary>
            TeilnehmerStandardPfade = 3,
            [Pay]
            Ausschreibungen = 4,
            [Pay]
            Angebote = 5,
            [Pay]
            Aufträge = 6,
            [Pay]
            Auswertungsdefinitionen = 7,
            [Pay]
            TeamBoard = 8,
            Emaw = 9,
            [Pay]
            MitarbeiterPostfach = 11,
            [Pay]
            TeamPostfach = 12,
            [Pay]
            AUBescheinigungen = 13,
            [Pay]
            Berichte = 14,
            [Pay]
            Bamf = 15,
            [Pay]
            ReportingImages = 16,
            [Pay]
            Teilnehmerverlauf = 17,
            Formularvorlagen = 18,
            [Pay]
            Formulare = 19,
            [Pay]
            ElfiAufgaben = 20,
            [Pay]
            Verträge = 21,
            [Pay]
            Rechnungen = 22,
            Exportdaten = 23,
            [Pay]
            Kontoauszüge = 24,
            Diagramme = 25,
            TnDeleteReceipts = 26,
            LBRMessages = 27,
            StandardAuswertungsdefinitionen = 99,
        }
    }
}
