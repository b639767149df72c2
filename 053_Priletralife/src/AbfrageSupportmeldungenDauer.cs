/*
 * Computes the average time from creation to closing for tickets created in a period, leaving out
 * the current user's free days. Load fetches those free days first, then loads one row per ticket
 * and filter entry. It collapses these rows to one per ticket, drops tickets that carry filter 40,
 * and turns each remaining ticket into an entry valued by its net duration in days. Wert is the
 * mean of those durations.
 */
using Priletra.life.Aw;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class AbfrageSupportmeldungenDauer : QmAbfrageBase
    {
        /// <summary>
        /// Subtracts one day for each free day that falls in [Von, Bis). For example, Friday 09:00
        /// to Tuesday 09:00 is 4.0 days, and with Saturday and Sunday 00:00 in FreeDays the result
        /// is 2.0.
        /// </summary>
        double CalcDaysWithout(DateTime Von, DateTime Bis, IEnumerable<DateTime> FreeDays)
        {
            var Count = FreeDays.Where(x => x >= Von && x < Bis);
            return (Bis - Von).TotalDays - Count.Count();
        }

        public override void Load(ZeitraumType Zeitraum)
        {
            DateTime von = (Zeitraum.Von ?? Zeitraum.Bis ?? (DateTime.Now)).Date;
            DateTime bis = (Zeitraum.Bis ?? Zeitraum.Von ?? (DateTime.Now)).Date.AddDays(1);
            IEnumerable<DateTime> freedays = Array.Empty<DateTime>();
            using (var dc = ConnectionManager.NewDataContext())
            {
                // Looks up the attendance record of the logged-in user; with no match ID is 0, and
                // that value still goes to GetFreeDays.
                var ID = dc.Teilnahmeverlauf.Where(x => x.TeilnehmerID != null && x.TeilnehmerID.Value == MainModule.ActUser.UserId).Select(x => x.ID).FirstOrDefault();
                freedays = Anwesenheiten.GetFreeDays(dc, ID, null, new ZeitraumType(von, bis), true, true);
            }
            // The query has no DISTINCT, so a ticket with three filter entries arrives as three
            // rows. Grouping by ID and keeping the first row counts it once, and a single row with
            // filter 40 removes the whole ticket. Entries with a duration of 0 or less are
            // dropped, and the rest are sorted longest first.
            Einzelposten = LoadSupport.LoadWert(von, bis).GroupBy(x => x.ID).Where(g => !g.Any(x => x.VorgangsfilterID == 40)).Select(g => g.First()).Select(x => new BaseSubEntry()
            {
                ID = x.ID,
                Beschreibung = x.Titel,
                Wert = CalcDaysWithout(x.OeffnenZeit, x.GeschlossenZeit, freedays),
                Einheit = "Tage"
            }).Where(x => x.Wert != null && x.Wert.Value > 0).OrderByDescending(x => x.Wert).ToArray();
            // For example, durations of 3 and 5 days give (3 + 5) / 2 = 4.
            Wert = Einzelposten.Sum(x => x.Wert) / Einzelposten.Count();
        }

        public override string Beschreibung { get; set; } = "Die durchschnittliche Bearbeitungszeit (von Erstellung des Vorgangs bis zum Schliessen des Vorgangs) der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) ausserhalb der Kategorien Errorreporting mit rausgerechneten Wochenenden & Feiertagen";
        public override string Gruppe { get; set; } = "Supportmeldung Bearbeitungsdauer";
        public override string Name { get; set; } = "durchschnittliche Dauer der Bearbeitung einer Supportmeldung (Gesamtzeit in Tagen)";
        public override int OrderIndex { get; set; } = 150;
        public override string Format { get; set; } = "{0:N2} Tage";

        /// <summary>
        /// Only tickets with a closing time are loaded, because the duration needs both ends.
        /// </summary>
        [FROM(VALDELOR.Vorgänge)]
        [JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]
        [WHERE(VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ", VALDELOR.Vorgänge, "GeschlossenZeit", " IS NULL "
            , " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
        class LoadSupport : LoadClassBase
        {
            [COLUMN(VALDELOR.Vorgänge, "ID")]
            public Int32 ID { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "Titel")]
            public String Titel { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "TechDatenErstelltDatum")]
            public DateTime OeffnenZeit { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "GeschlossenZeit")]
            public DateTime GeschlossenZeit { get; set; }

            [COLUMN(FILTER.VorgangsfilterReg, "VorgangsfilterID")]
            public Int32 VorgangsfilterID { get; set; }

            public static IEnumerable<LoadSupport> LoadWert(DateTime Von, DateTime Bis) =>
                            ConnectionManager.NewDataContext("LoadWert", null).Use(d => Load<LoadSupport>(d, new object[] { Von, Bis }));

        }
    }
}
