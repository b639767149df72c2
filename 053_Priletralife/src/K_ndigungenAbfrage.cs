/*
 * Counts the contracts whose end falls in a period when the customer keeps no contract running
 * past that period. The period becomes a day range with an exclusive end, and the nested query
 * class reads the matching contracts with the customer name. Each contract becomes a detail entry,
 * and the entry count is the metric value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    public class AbfrageKündigungen : QmAbfrageBase
    {
        public override void Load(data.ValueTypeClasses.ZeitraumType Zeitraum)
        {
            // A half-open period is completed from its other bound, and an empty one defaults to
            // today. Bis is pushed one day forward so the last day is fully included.
            DateTime Von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date;
            DateTime Bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1);

            // Detail text shows the trimmed customer name, the KundeID and the contract's
            // start-to-end period. Entries are listed by descending contract number.
            Einzelposten =
            LoadVerträge.LoadWert(Von, Bis)
            .Select(x => new BaseSubEntry
            {
                ID = x.VertragsNr,
                Beschreibung = $"{x.Kunde?.Trim()} (#{x.KundeID}) {new Priletra.life.data.ValueTypeClasses.ZeitraumType(x.Vertragsbegin, x.Vertragsende)}"
            })
            .OrderByDescending(x => x.ID)
            .ToArray();

            Wert = Einzelposten.Count();
        }

        [DISTINCT]
        [FROM(VALDELOR.Verträge)]
        [JOIN(VALDELOR.Verträge,QBASE.FirmenBase,"Verträge.KundeID = FirmenBase.ID")]
        [WHERE(
         VALDELOR.Verträge, "KundeID <> 2",
        " AND ",
    VALDELOR.Verträge, "TechDatenGeloescht", " = 0 ",
    " AND ",
    " NOT ",VALDELOR.Verträge,"VertragszeitraumBis"," IS NULL ",
    " AND ",
    VALDELOR.Verträge, "VertragszeitraumBis >=", " @p0 ",
    " AND ",
    VALDELOR.Verträge, "VertragszeitraumBis <", " @p1 ",
    " AND ",
    " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.VertragsNr <> ", VALDELOR.Verträge, "VertragsNr AND v.KundeID = ", VALDELOR.Verträge, "KundeID", " AND " , "v.TechDatenGeloescht", " = 0 ", " AND ", "(v.VertragszeitraumBis", " IS NULL ", " OR ", "v.VertragszeitraumBis >=", " @p1 ", "))"
            )]
        private class LoadVerträge : LoadClassBase
        {

            [COLUMN(VALDELOR.Verträge, "VertragsNr")]
            public int VertragsNr { get; set; }


            [COLUMN(VALDELOR.Verträge, "KundeID")]
            public int KundeID { get; set; }

            [COLUMN(QBASE.FirmenBase, "Anzeigename")]
            public string Kunde { get; set; }

            [COLUMN(VALDELOR.Verträge, "VertragszeitraumVon")]
            public DateTime? Vertragsbegin { get; set; }

            [COLUMN(VALDELOR.Verträge, "VertragszeitraumBis")]
            public DateTime? Vertragsende { get; set; }

            public static IEnumerable<LoadVerträge> LoadWert(DateTime Von, DateTime Bis)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext("LoadWert"))
                {
                    // Von and Bis fill @p0 and @p1 in this order. The rows are copied into an
                    // array before the data context is disposed.
                    return Load<LoadVerträge>(db, new object[] { Von, Bis }).ToArray();
                }
            }
        }
        public override string Beschreibung { get; set; } = "Verträge welche in dem Zeitraum enden (Außer der Kundennr 11111 KundeID=2) und es keinen nachfolgenden Vertrag für den Kunden gibt.";

        public override string Gruppe { get; set; } = "Veränderungen im Kundenstamm";

        public override string Name { get; set; } = "Beendete Verträge im Zeitraum";

        public override int OrderIndex { get; set; } = 95;
        public override string Format { get; set; } = "{0:N0}";
    }
}
