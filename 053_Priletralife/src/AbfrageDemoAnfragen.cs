/*
 * Counts, for a chosen period, the distinct customers with a process record registered under
 * filter 40 who had no contract yet, and lists the matching records as detail entries. Load turns
 * the period into a date range and passes it to the nested loader. The loader's class attributes
 * describe the query that the inherited Load<T> runs with that range.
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
    public class AbfrageDemoAnfragen : QmAbfrageBase
    {
        public override string Beschreibung { get; set; } = @"Die Anzahl der im Zeitraum erstellten Vorgänge bei dennen die Kunden nicht schon einen Vertrag hatten (Die nicht abgebrochen ID=3 wurden) in der Kategorie Demo-Abfragen (ID=40)";
        public override string Gruppe { get; set; } = "Anzahl Interessensbekundungen";
        public override string Name { get; set; } = "Kategorie Demo-Anfragen";
        public override int OrderIndex { get; set; } = 10;
        public override string Format { get; set; } = @"{0:N0}";

        public override void Load(ZeitraumType Zeitraum)
        {
            // A missing bound falls back to the other bound, then to today, and the end moves to
            // midnight of the next day so the whole last day falls below the exclusive upper
            // bound. Example: Von 1 March, Bis 31 March gives 1 March 00:00 and 1 April 00:00;
            // with neither set, only today is covered.
            var x = LoadDemoAnfragen.LoadWert((Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now.Date).Date,
                                                 (Zeitraum.Bis ?? Zeitraum.Von  ?? DateTime.Now.Date).Date.AddDays(1));

            Einzelposten = x.Select(X => new BaseSubEntry() { ID = X.ID, Beschreibung = $"\"{X.Titel}\" - {X.Kunde} (#{X.KundeID})" }).ToArray();
            // Distinct keeps a null KundeID as one value, so rows without a customer count once
            // together.
            Wert = x.Select(X => X.KundeID).Distinct().Count();
        }

        [DISTINCT]

        [FROM(VALDELOR.Vorgänge)]

        [JOIN(VALDELOR.Vorgänge, QBASE.FirmenBase, "Vorgänge.KundeID = FirmenBase.ID")]
        [JOIN(VALDELOR.Vorgänge, FILTER.VorgangsfilterReg, "Vorgänge.ID = VorgangsfilterReg.VorgängeID")]

        [WHERE(FILTER.VorgangsfilterReg, "VorgangsfilterID = 40",

                                          " AND ", VALDELOR.Vorgänge, "KundeID <> 2",
                                          " AND ", VALDELOR.Vorgänge, "StatusID <> 3",

                                          " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum >", " @p0 ",
                                          " AND ", VALDELOR.Vorgänge, "TechDatenErstelltDatum <", " @p1 ",

                                          " AND ", " NOT ", "EXISTS (SELECT * FROM VALDELOR.Vorgänge as v JOIN FILTER.VorgangsfilterReg as r ON v.ID = r.VorgängeID" +
                                                                      " WHERE r.VorgangsfilterID = 40" +
                                                                      " AND v.ID > Vorgänge.ID" +
                                                                      " AND v.KundeID = Vorgänge.KundeID" +
                                                                      " AND v.StatusID <> 3" +
                                                                      " AND v.TechDatenErstelltDatum >", " @p0 ",
                                                                      " AND v.TechDatenErstelltDatum <", " @p1 ", ")",

                                          " AND ", " NOT ", "EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.KundeID = Vorgänge.KundeID" +
                                                                        " AND v.TechDatenGeloescht = 0" +
                                                                        " AND v.TechDatenErstelltDatum <= Vorgänge.TechDatenErstelltDatum" +
                                                                      ")")]

        class LoadDemoAnfragen : LoadClassBase
        {
            // Each COLUMN attribute maps a property to a column of the joined query; Kunde comes
            // from the FirmenBase join on KundeID.
            [COLUMN(VALDELOR.Vorgänge, nameof(ID))]
            public int ID { get; set; }

            [COLUMN(QBASE.FirmenBase, "Anzeigename")]
            public string Kunde { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "KundeID")]
            public int? KundeID { get; set; }

            [COLUMN(VALDELOR.Vorgänge, "Titel")]
            public string Titel { get; set; }

            // Von and Bis are passed in this order for @p0 and @p1, which the outer filter and the
            // first subquery both use.
            public static IEnumerable<LoadDemoAnfragen> LoadWert(DateTime Von, DateTime Bis)
            {
                using (var db = ConnectionManager.NewDataContext())
                    return Load<LoadDemoAnfragen>(db, new object[] { Von, Bis });
            }
        }
    }
}
