/*
 * Counts the Vorgänge created in a period that have a customer-satisfaction value recorded at
 * ticket opening. The nested query class runs a plain row count with the period bounds, and Load
 * stores that count as the metric value.
 */
using System;

using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    public class AbfrageKundenzufriedenheitTicketEröffnungAnzahl : QmAbfrageBase
    {
        public override void Load(data.ValueTypeClasses.ZeitraumType Zeitraum)
        {
            DateTime Von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date;
            // The end bound is the start of the day after the period, so the query's strict "<"
            // still includes the whole last day.
            DateTime Bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1);

            Wert =
                (Double)AbfrageKundenzufriedenheitTicketEröffnungAnzahl.LoadZufriedenheit.LoadWert(Von, Bis);
        }

        [FROM(VALDELOR.Vorgänge)]
        [WHERE(VALDELOR.Vorgänge, "StatusID <> 3",
            " AND ",
            " NOT ", VALDELOR.Vorgänge, "ZufriedenheitTicketEröffnung", " IS NULL ",
            " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ",
            " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 "
            )]
        private class LoadZufriedenheit : LoadClassBase
        {
            public static int LoadWert(DateTime Von, DateTime Bis)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext("LoadWert"))
                {
                    return
                        Count<LoadZufriedenheit>(db, new object[] { Von, Bis });
                }
            }
        }

        public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden), bei dennen die Kundenzufriedenheit zum Beginn der Supportanfrage erfasst worden ist.";

        public override string Gruppe { get; set; } = "Kundenzufriedenheit";

        public override string Name { get; set; } = "Zum Beginn der Supportanfrage (Anzahl)";

        public override int OrderIndex { get; set; } = 100;
        public override string Format { get; set; } = "{0:N0}";

    }
}
