/*
 * Counts new first contracts in a period, keeping only customers who also have a demo-related
 * Vorgang. The date range and detail list are built the same way as for the plain new-contract
 * count. The nested query class adds the demo condition to the SQL filter. The number of detail
 * entries becomes the value.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    public class AbfrageNeukundenMitDemo : QmAbfrageBase
    {
        public override void Load(data.ValueTypeClasses.ZeitraumType Zeitraum)
        {
            // Von and Bis fall back on each other and then on today. Bis is moved one day forward
            // to act as an exclusive end, so a one-day period covers that whole day.
            DateTime Von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date;
            DateTime Bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1);

            // Each contract becomes one detail entry showing the customer name, the KundeID and
            // the contract's own period. The entries are ordered by descending contract number.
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
    " NOT ", VALDELOR.Verträge, "VertragszeitraumVon", " IS NULL ",
    " AND ",
    VALDELOR.Verträge, "VertragszeitraumVon >=", " @p0 ",
    " AND ",
    VALDELOR.Verträge, "VertragszeitraumVon <", " @p1 ",
    " AND ",
    " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.VertragsNr <> ", VALDELOR.Verträge, "VertragsNr AND v.KundeID = ", VALDELOR.Verträge, "KundeID", " AND ", "v.TechDatenGeloescht", " = 0 ", " AND ", "(v.VertragszeitraumVon", " IS NULL ", " OR ", "v.VertragszeitraumVon <", " @p0 ", "))",
    " AND ",
    "(",
    /** Existiert eine Demofilterregistrierung*/ "EXISTS (SELECT * FROM VALDELOR.Vorgänge As v JOIN FILTER.VorgangsfilterReg as f ON v.ID = f.VorgängeID WHERE f.VorgangsfilterID = 40 AND ", VALDELOR.Verträge, "KundeID = v.KundeID)",
    " OR ",
    /** Existiert ein Vorgang mit Demo im Titel */"EXISTS (SELECT * FROM VALDELOR.Vorgänge As v WHERE v.StatusID <> 3 AND v.Titel LIKE '%DEMO%' AND ", VALDELOR.Verträge, "KundeID = v.KundeID)",
    ")"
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
                    // The argument order fills @p0 with Von and @p1 with Bis. Materialising the
                    // rows here keeps the query from running after the context is disposed.
                    return Load<LoadVerträge>(db, new object[] { Von, Bis }).ToArray();
                }
            }
        }
        public override string Beschreibung { get; set; } = "Verträge welche in dem Zeitraum beginnen (Außer der Kundennr 11111 KundeID=2) bei dennen eine DemoAnfrage mit der selben KundenID existiert.";

        public override string Gruppe { get; set; } = "Veränderungen im Kundenstamm";

        public override string Name { get; set; } = "Verträge aus Demoanfragen";

        public override int OrderIndex { get; set; } = 80;
        public override string Format { get; set; } = "{0:N0}";

    }
}
