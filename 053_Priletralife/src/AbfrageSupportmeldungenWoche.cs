/*
 * Gives the average number of tickets created per week in a chosen period, using the same
 * selection as the plain ticket count. Load turns the period into whole-day bounds, loads the
 * matching tickets and divides their number by the length of the period in weeks.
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
    public class AbfrageSupportmeldungenWoche : QmAbfrageBase
    {
        public override void Load(ZeitraumType Zeitraum)
        {
            // A missing start falls back to the end and then to today, and the end moves to the
            // next midnight. A single given date therefore yields a one-day period of 1/7 week.
            DateTime von = (Zeitraum.Von ?? Zeitraum.Bis ?? (DateTime.Now)).Date;
            DateTime bis = (Zeitraum.Bis ?? Zeitraum.Von ?? (DateTime.Now)).Date.AddDays(1);
            // The span is measured over the chosen period.
            var LoadList = LoadSupport.LoadWert(von, bis);
            // The period always covers at least one day, so the span is never 0 weeks.
            var weeks = (bis - von).TotalDays / 7;
            // E.g. 30 tickets in a period of 14 days give 30 / 2 = 15 per week.
            Wert = LoadList.Count() / weeks;
        }

        public override string Beschreibung { get; set; } = "Die Anzahl der pro Woche im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) ausserhalb der Kategorien Errorreporting, Kundenwünsche, Demo-Anfragen und Schulungsanfrage mit einer anderen Einstuffung als Softwarefehler(Bug) oder Kundenwunsch";
        public override string Gruppe { get; set; } = "Anzahl Supportmeldungen durch Kunden";
        public override string Name { get; set; } = "Supportmeldungen pro Woche";
        public override int OrderIndex { get; set; } = 52;
        public override string Format { get; set; } = "{0:N2}";

        /// <summary>
        /// Uses the same conditions as the count query. Status 3 and ticket types 1 and 2 are left
        /// out, a null type is kept, and DISTINCT turns the repeated rows from the filter join back
        /// into one per ticket.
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
            /// The ticket's creation time, the column that the period bounds are compared against.
            /// </summary>
            [COLUMN(VALDELOR.Vorgänge, "TechDatenErstelltDatum")]
            public DateTime Erstellt { get; set; }

            [COLUMN("NULL")]
            public Double? Wert { get; set; }

            [COLUMN("NULL")]
            public String Einheit { get; set; }

            public static IEnumerable<LoadSupport> LoadWert(DateTime Von, DateTime Bis) =>
                            ConnectionManager.NewDataContext("LoadWert", null).Use(d => Load<LoadSupport>(d, new object[] { Von, Bis }));

        }
    }
}
