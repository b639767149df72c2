/*
 * Counts the processes created in a date range that have "DEMO" in their title, excluding some
 * processes and customers. The filter is declared as SQL attributes on the nested
 * LoadWeitereDemoAnfragen class, and LoadWerte runs it. LoadWerte keeps one process per customer.
 * Load turns each kept row into a line item, and setting Einzelposten also sets Wert to their
 * count.
 */
using Raldero.Components.Dialogs;
using Raldero.Components.UI;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.data;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    /// <summary>
    /// Erzeugt eine Oberstfläche zum abfagen von den folgenden Statistiken
    /// <para/>- Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) mit "DEMO" im Titel die nicht in der Kategorie Demo-Abfragen auftauchen (ID!=40 gleiche Kunden zusammengefasst) bei dennen die Kunden nicht schon einen Vertrag hatten
    /// </summary>
    public class AbfrageWeitereDemoAnfragen : QmAbfrageBase
    {
        #region "Abfrage Beschreibung"
        public override string Beschreibung { get; set; } = "Die Anzahl der im Zeitraum erstellten Vorgänge (Die nicht abgebrochen ID=3 wurden) mit \"DEMO\" im Titel die nicht in der Kategorie Demo-Abfragen auftauchen (ID!=40 gleiche Kunden zusammengefasst) bei dennen die Kunden nicht schon einen Vertrag hatten";
        #endregion

        #region "Laden der Abfrage"
        /// <summary>
        /// Unlike the base class, this field starts as null.
        /// </summary>
        private IEnumerable<ISubEntry> _Einzelposten;
        public override IEnumerable<ISubEntry> Einzelposten
        {
            get => _Einzelposten;
            set
            {
                _Einzelposten = value;
                // Wert is derived here rather than in Load, so any assignment keeps the count in
                // step with the items. A null list counts as 0.
                Wert = (value?.Count() ?? 0);
                Changed(nameof(Einzelposten));
            }
        }

        public override void Load(ZeitraumType Zeitraum)
        {
            DateTime von, bis;
            von = (Zeitraum.Von ?? Zeitraum.Bis ?? DateTime.Now).Date;
            bis = (Zeitraum.Bis ?? Zeitraum.Von ?? DateTime.Now).Date;
            // The same day-range rule as in the other queries applies: the end becomes midnight
            // after the last day, to match the strict < @p1 filter.
            bis = bis.Date.AddDays(1);

            // Abhängig von LoadWert Berechnen
            Einzelposten = LoadWeitereDemoAnfragen.LoadWerte(von,bis)
                .Select(x => new BaseSubEntry() { ID = x.ID, Beschreibung = $"\"{x.Titel}\" - {x.Kunde} (#{x.KundeID})" })
                .ToArray();
        }
        #endregion

        #region "Weitere Abfragebeschreibungen"
        public override string Gruppe { get; set; } = "Anzahl Interessensbekundungen";
        public override string Name { get; set; } = "Vorgänge mit DEMO im Titel";
        public override int OrderIndex { get; set; } = 15;
        public override string Format { get; set; } = "{0:N0}";
        #endregion

        [FROM(VALDELOR.Vorgänge)]
        [JOIN(VALDELOR.Vorgänge, QBASE.FirmenBase, "Vorgänge.KundeID = FirmenBase.ID")]
        [WHERE(VALDELOR.Vorgänge, @"Titel LIKE '%DEMO%'"," AND ", VALDELOR.Vorgänge,"KundeID <> 2", " AND ",
            VALDELOR.Vorgänge, "StatusID <> 3", " AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum >"," @p0 "," AND ",
            VALDELOR.Vorgänge, "TechDatenErstelltDatum <"," @p1 "," AND ",
            @" NOT ", @"EXISTS (SELECT Vorgänge.KundeID FROM VALDELOR.Vorgänge As v JOIN FILTER.VorgangsfilterReg as f ON v.ID = f.VorgängeID WHERE f.VorgangsfilterID = 40 AND ",
            VALDELOR.Vorgänge,"KundeID = v.KundeID)"," AND "," NOT ",@"EXISTS (SELECT * FROM VALDELOR.Verträge as v WHERE v.KundeID = Vorgänge.KundeID AND v.TechDatenGeloescht = 0 AND v.TechDatenErstelltDatum <= Vorgänge.TechDatenErstelltDatum)")]
        private class LoadWeitereDemoAnfragen : LoadClassBase
        {
            [COLUMN(VALDELOR.Vorgänge,"ID")]
            public int ID { get; set; }
            [COLUMN(QBASE.FirmenBase,"Anzeigename")]
            public string Kunde { get; set; }
            [COLUMN(VALDELOR.Vorgänge, "KundeID")]
            public int? KundeID { get; set; }
            [COLUMN(VALDELOR.Vorgänge, "Titel")]
            public string Titel { get; set; }

            public static IEnumerable<LoadWeitereDemoAnfragen> LoadWerte(DateTime Von, DateTime Bis)
            {
                using QlDataContext mContext = ConnectionManager.NewDataContext(nameof(LoadWerte));
                // Grouping on KundeID keeps only the first row of each customer in query result
                // order, so a customer with three matching processes counts once. Rows without a
                // customer form a single group of their own.
                return LoadClassBase.Load<LoadWeitereDemoAnfragen>(mContext, new object[] { Von, Bis })
                    .GroupBy(vorgang => vorgang.KundeID)  // Gruppieren nach der eindeutigen Eigenschaft
                    .Select(group => group.First())  // Wählt das erste Element jeder Gruppe
                    .ToArray();
            }
        }
    }
}
