/*
 * Counts the tickets created in a chosen period that pass the support filters, and keeps them both
 * as a total and as a list of entries. Load turns the period into whole-day bounds and runs the
 * query that the attributes on the nested LoadSupport class describe. It stores the rows in
 * Einzelposten and then counts them into Wert. The other properties supply the display text,
 * grouping, sort position and number format.
 */
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class AbfrageSupportmeldungen : QmAbfrageBase
    {
        public override void Load(ZeitraumType Zeitraum)
        {
            // A missing start falls back to the end and then to today. The end does the same in
            // reverse and moves to the next midnight, so Von 3 March 10:00 and Bis 5 March give
            // bounds from 3 March 00:00 to 6 March 00:00.
            DateTime von = (Zeitraum.Von ?? Zeitraum.Bis ?? (DateTime.Now)).Date;
            DateTime bis = (Zeitraum.Bis ?? Zeitraum.Von ?? (DateTime.Now)).Date.AddDays(1);
            Einzelposten = LoadSupport.LoadWert(von, bis);
            // Counts the loaded rows; a null Einzelposten gives 0.
            Wert = Einzelposten?.OfType<Object>()?.Count() ?? 0;
        }

        public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) ausserhalb der Kategorien Errorreporting, Kundenwünsche, Demo-Anfragen und Schulungsanfrage mit einer anderen Einstuffung als Softwarefehler(Bug) oder Kundenwunsch";
        public override string Gruppe { get; set; } = "Anzahl Supportmeldungen durch Kunden";
        public override string Name { get; set; } = "Anzahl der Supportmeldungen im Zeitraum";
        public override int OrderIndex { get; set; } = 50;
        public override string Format { get; set; } = "{0:N0}";

        /// <summary>
        /// A ticket with several filter entries is counted once; one excluded filter excludes it.
        /// </summary>
        [DISTINCT]
        [FROM(VALDELOR.Vorgänge)]
        [JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]
        [WHERE(" NOT ", "EXISTS (SELECT * FROM FILTER.VorgangsfilterReg as r WHERE r.VorgängeID = ", VALDELOR.Vorgänge, "ID AND r.VorgangsfilterID IN (40, 51, 53, 63))", " AND ", VALDELOR.Vorgänge, "StatusID <> 3"
            , " AND ", "(", VALDELOR.Vorgänge, "TicketTyp", " IS NULL ", " OR ", " NOT ", VALDELOR.Vorgänge, "TicketTyp IN (1, 2)", ")"
            , " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
        class LoadSupport : LoadClassBase, ISubEntry
        {
            [COLUMN(VALDELOR.Vorgänge, "ID")]
            public Int32 ID { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "Titel")]
            public String Beschreibung { get; set; }

            /// <summary>
            /// Wert and Einheit select SQL NULL, so each entry carries only an ID and a title.
            /// </summary>
            [COLUMN("NULL")]
            public Double? Wert { get; set; }

            [COLUMN("NULL")]
            public String Einheit { get; set; }

            public static IEnumerable<LoadSupport> LoadWert(DateTime Von, DateTime Bis) =>
                            ConnectionManager.NewDataContext("LoadWert", null).Use(d => Load<LoadSupport>(d, new object[] { Von, Bis }));

        }
    }
}
