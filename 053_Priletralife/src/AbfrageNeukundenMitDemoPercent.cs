/*
 * Computes a ratio for a period. The numerator is the customers whose first contract starts in the
 * period and who have a demo-related Vorgang. The denominator is the customers who raised demo
 * requests in the period before having any contract. Each nested query class returns a count
 * grouped on KundeID, and Load divides the two. The two counts come from different row sets, so
 * the quotient is not limited to the range 0 to 1.
 */
using System;

using Priletra.life.data;
using Priletra.life.data;

namespace Priletra.life
{
    public class AbfrageNeukundenMitDemoPercent : QmAbfrageBase
    {
        public override void Load(data.ValueTypeClasses.ZeitraumType Zeitraum)
        {
            // Bis becomes the exclusive day after the period's end, and Von becomes the start of
            // the first day. Each falls back on the other bound and then on today.
            DateTime Bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now.Date).Date.AddDays(1);
            DateTime Von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date;

            var zahl1 = LoadVerträge.LoadCount(Von, Bis);
            var zahl2 = LoadAnfragen.LoadCount(Von, Bis);

            // If either count is zero, the value is 0. This avoids dividing by zero when there
            // were no demo requests.
            if(zahl2==0 || zahl1==0)
            {
                Wert = 0;
                return;
            }
            // The 1d factors force floating-point division. For example, 3 contracts against 12
            // requests gives 0.25, which the P2 format shows as a percentage with two decimals.
            Wert = (1d * zahl1) / (1d * zahl2);
        }

        [DISTINCT]
        [FROM(VALDELOR.Vorgänge)]
        [JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID", Type = JOIN.Jointype.LeftOuter)]
            [WHERE(
             VALDELOR.Vorgänge, "KundeID <> 2",
            " AND ",
        VALDELOR.Vorgänge, "StatusID <> 3",
        " AND ",
        VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ",
        " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ",
        " AND ", "(", FILTER.VorgangsfilterReg, "VorgangsfilterID = 40", " OR ", VALDELOR.Vorgänge, "Titel LIKE '%DEMO%')",
         " AND ",
    " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.KundeID = Vorgänge.KundeID AND v.TechDatenGeloescht = 0 AND v.TechDatenErstelltDatum <= Vorgänge.TechDatenErstelltDatum)"
            )]
        private class LoadAnfragen : LoadClassBase
        {

            [COLUMN(VALDELOR.Vorgänge, "KundeID")]
            public int? KundeID { get; set; }

            public static int LoadCount(DateTime Von, DateTime Bis)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext("LoadCount"))
                {
                    // Passing "KundeID" makes the count work on that column, so a customer with
                    // several qualifying requests is grouped there rather than by row.
                    return Count<LoadAnfragen>(db, new object[] { Von, Bis }, "KundeID");
                }
            }
        }


        /// <summary>
        /// This matches the new-contract-with-demo filter, except that the filter-40 subquery here
        /// also requires StatusID other than 3.
        /// </summary>
        [DISTINCT]
        [FROM(VALDELOR.Verträge)]
        [JOIN(VALDELOR.Verträge, QBASE.FirmenBase, "Verträge.KundeID = FirmenBase.ID")]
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
    /** Existiert eine Demofilterregistrierung*/ "EXISTS (SELECT * FROM VALDELOR.Vorgänge As v JOIN FILTER.VorgangsfilterReg as f ON v.ID = f.VorgängeID WHERE f.VorgangsfilterID = 40 AND v.StatusID <> 3 AND ", VALDELOR.Verträge, "KundeID = v.KundeID)",
    " OR ",
    /** Existiert ein Vorgang mit Demo im Titel */"EXISTS (SELECT * FROM VALDELOR.Vorgänge As v WHERE v.StatusID <> 3 AND v.Titel LIKE '%DEMO%' AND ", VALDELOR.Verträge, "KundeID = v.KundeID)",
    ")"
            )]
        private class LoadVerträge : LoadClassBase
        {
            [COLUMN(VALDELOR.Verträge, "KundeID")]
            public int KundeID { get; set; }

            public static int LoadCount(DateTime Von, DateTime Bis)
            {
                using (QlDataContext db = ConnectionManager.NewDataContext("LoadCount"))
                {
                    // The count is taken on KundeID of contracts whose start lies in [@p0, @p1).
                    return Count<LoadVerträge>(db, new object[] { Von, Bis }, "KundeID");
                }
            }
        }

        public override string Beschreibung { get; set; } = "Verträge welche in dem Zeitraum beginnen (Außer der Kundennr 11111 KundeID=2) bei dennen eine DemoAnfrage mit der selben KundenID existiert.";

        public override string Gruppe { get; set; } = "Veränderungen im Kundenstamm";

        public override string Name { get; set; } = "neu Verträge aus Demoanfragen im Zeitraum in %";

        public override int OrderIndex { get; set; } = 90;
        public override string Format { get; set; } = "{0:P2}";
    }
}
