/*
 * Supplies two fixed lists of title strings, one for processes and one for work steps. Each list
 * is built on first access and then reused from its backing field.
 */
using System.Collections.Generic;

namespace Priletra.life.Content.Seltania.Vorgänge.Models
{
    internal class ProcessTitleDb
    {
        IEnumerable<string>? _ProcessTitles;
        IEnumerable<string>? _WorkstepTitles;
        /// <summary>
        /// The first read calls FillProcessTitles and stores the result, and later reads return
        /// that same instance. WorkstepTitles below follows the same pattern.
        /// </summary>
        public IEnumerable<string> ProcessTitles => _ProcessTitles is not null
            ? _ProcessTitles
            : _ProcessTitles = FillProcessTitles();
        public IEnumerable<string> WorkstepTitles => _WorkstepTitles is not null
            ? _WorkstepTitles
            : _WorkstepTitles = FillWorkstepTitles();

        /// <summary>
        /// Entries come back in the order written, and callers receive the literal text.
        /// </summary>
        private IEnumerable<string> FillWorkstepTitles()
        {
            return
            [
                "Aufnahme des Vorgangs",
                 "E-Mail ausgehend",
                "E-Mail eingehend",
                "Telefonat eingehend",
                "Telefonat ausgehend",
                "Bearbeitung/Prüfung",
                "Fehleranalyse",
                "Ergebnis",
                "Warten auf Rückmeldung",
                "Durchführung Fernwartung",
                "Durchführung Seminar",
                "Durchführung Präsentation",
                "Interne Rückfrage",
                "Interne Rückmeldung",
                "Rechnung stellen",
                "Zugangsdaten versenden",
                "Vertrag anlegen",
                "Aufnahme Wunsch",
                "Aufnahme Fehler",
                "Weiterleitung eingerichtet",
                "Demo-Zugang anlegen",
                "Angebot erstellen",
                "Sonstige Anmerkung",
                "Vorgang geschlossen/abgebrochen",
            ];
        }

        /// <summary>
        /// The last three titles end in a colon, unlike the others.
        /// </summary>
        private IEnumerable<string> FillProcessTitles()
        {
            return
            [
                "Demo-Zugang",
                "Angebot / Vertragsanbahnung",
                "EMAW-Weiterleitung",
                "Schulung(en)",
                "Rechnungsstellung",
                "Fehlermeldung:",
                "Kundenwunsch:",
                "Bedienanfrage:",
            ];
        }

    }
}
