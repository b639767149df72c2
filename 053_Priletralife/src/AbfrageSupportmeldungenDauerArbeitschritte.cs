/*
 * Computes the average working time for tickets created in a period, measured from the start of
 * their first work step to the end of their last, and leaves out the current user's free days.
 * Load fetches those free days first. The query then folds each ticket's work steps into one row
 * holding the earliest start, the latest end and a flag for filter 40. Flagged tickets are
 * skipped, the others become entries valued by their net duration in days, and Wert is the mean of
 * those values.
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
    public class AbfrageSupportmeldungenDauerArbeitschritte : QmAbfrageBase
    {
        /// <summary>
        /// Takes the total days between the two times and subtracts each free day in [Von, Bis);
        /// for example, 2.5 days that span one free day give 1.5.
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
                // With no attendance record for the logged-in user, ID is 0.
                var ID = dc.Teilnahmeverlauf.Where(x => x.TeilnehmerID != null && x.TeilnehmerID.Value == MainModule.ActUser.UserId).Select(x => x.ID).FirstOrDefault();
                freedays = Anwesenheiten.GetFreeDays(dc, ID, null, new ZeitraumType(von, bis), true, true);
            }
            // Keeps only tickets whose flag is 0. Entries with a net duration of 0 or less are
            // dropped, and the rest are sorted longest first.
            Einzelposten = LoadSupport.LoadWert(von, bis).Where(x => x.Errorreporting == 0).Select(x => new BaseSubEntry()
            {
                ID = x.ID,
                Beschreibung = x.Titel,
                Wert = CalcDaysWithout(x.OeffnenZeit, x.GeschlossenZeit, freedays),
                Einheit = "Tage"
            }).Where(x => x.Wert != null && x.Wert.Value > 0).OrderByDescending(x => x.Wert).ToArray();
            // For example, entries of 1.5, 2 and 4.5 days give 8 / 3 ≈ 2.67.
            Wert = Einzelposten.Sum(x => x.Wert) / Einzelposten.Count();
        }

        public override string Beschreibung { get; set; } = "Die durchschnittliche Bearbeitungszeit (vom Beginn des Ersten zum Beenden des Letzten Arbeitsschrittes) der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) ausserhalb der Kategorien Errorreporting mit rausgerechneten Wochenenden & Feiertagen";
        public override string Gruppe { get; set; } = "Supportmeldung Bearbeitungsdauer";
        public override string Name { get; set; } = "durchschnittliche Dauer der Bearbeitung einer Supportmeldung (nach Arbeitschritten in Tagen)";
        public override int OrderIndex { get; set; } = 160;
        public override string Format { get; set; } = "{0:N2} Tage";

        /// <summary>
        /// Joining both the filter entries and the work steps yields one row per pair, and GROUPBY
        /// folds these back into one row per ticket; the repeated rows do not change MIN and MAX.
        /// Steps missing either time are excluded before grouping.
        /// </summary>
        [FROM(VALDELOR.Vorgänge)]
        [JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]
        [JOIN(VALDELOR.Vorgänge, VALDELOR.VorgängeArbeitsschritte, "Vorgänge.ID = VorgängeArbeitsschritte.VorgangID")]
        [WHERE(VALDELOR.Vorgänge, "StatusID <> 3", " AND ", " NOT ", VALDELOR.VorgängeArbeitsschritte, "BearbeitungszeitraumVon", " IS NULL "
            , " AND ", " NOT ", VALDELOR.VorgängeArbeitsschritte, "BearbeitungszeitraumBis", " IS NULL "
            , " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ", " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ")]
        [GROUPBY("Vorgänge.ID, Vorgänge.Titel")]
        class LoadSupport : LoadClassBase
        {
            [COLUMN(VALDELOR.Vorgänge, "ID")]
            public Int32 ID { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "Titel")]
            public String Titel { get; set; }

            [COLUMN("MIN(VorgängeArbeitsschritte.BearbeitungszeitraumVon)")]
            public DateTime OeffnenZeit { get; set; }

            [COLUMN("MAX(VorgängeArbeitsschritte.BearbeitungszeitraumBis)")]
            public DateTime GeschlossenZeit { get; set; }

            /// <summary>
            /// 1 if any of the ticket's filter entries has ID 40, otherwise 0.
            /// </summary>
            [COLUMN("MAX(CASE WHEN VorgangsfilterReg.VorgangsfilterID IN (40) THEN 1 ELSE 0 END)")]
            public Int32 Errorreporting { get; set; }

            public static IEnumerable<LoadSupport> LoadWert(DateTime Von, DateTime Bis) =>
                            ConnectionManager.NewDataContext("LoadWert", null).Use(d => Load<LoadSupport>(d, new object[] { Von, Bis }));

        }
    }
}
