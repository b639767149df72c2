/*
 * Builds the report section that lists the test results of one participation. LoadNewData collects
 * the distinct non-blank categories of the current client's undeleted results. It puts them into
 * the category filter's descriptor and into every category filter already on the module. GetData
 * uses the selections of those filters, together with the markings and period filters, to narrow
 * the report's results, then projects them into DataClass rows. The three column flags are stored
 * as a string of '0'/'1' characters.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class BerichtTestergebnisseModule : Berichtsmodul
    {
        /// <summary>
        /// One report row; each Show_ flag carries the module setting at query time, and the value
        /// of a hidden column is left null.
        /// </summary>
        public class DataClass
        {
            public DateTime? Datum { get; set; }
            public string Bezeichnung { get; set; }
            public string Kategorie { get; set; }
            public double? Testwert { get; set; }
            public string Ergebnis { get; set; }

            public bool Show_Kategorie { get; set; }
            public bool Show_Testwert { get; set; }
            public bool Show_Ergebnis { get; set; }
            public bool Show_Markierungen { get; set; }
        }

        public override string ModulBezeichnung { get; set; } = "Testergebnisse";
        public override string ModulBezeichnungIntern { get; set; } = "Testergebnisse";
        /// <summary>
        /// GetData and LoadNewData find the category filter by its ID 4; its single starting entry
        /// is replaced once LoadNewData runs.
        /// </summary>
        protected override IEnumerable<Berichtsmodul.FilterDescriptor> PossibleFilter { get; set; } =
            [
                new FilterDescriptor(1){Bezeichnung="Markierungen", Filtertype=typeof(BerichtsmodulMarkierungsfilter), Singelton=true, ModulAbhängig=true},
                new CountFilterDiscriptor(2){Bezeichnung="Datumsfilterart", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false, Count=3, AuswahlList=[(0,"Datum im Zeitraum"),(1,"Erstellt im Zeitraum"), (2,"Geändert im Zeitraum")]},
                new FilterDescriptor(3){Bezeichnung="Zeitraum", Filtertype=typeof(BerichtsmodulZeitraumfilter), Singelton=false},
                new CountFilterDiscriptor(4){Bezeichnung="Kategorie", Filtertype=typeof(BerichtsmodulTextAuswahlFilter), TextAuswahlList=["Nicht geladen"], Singelton=false, Count=1,ModulAbhängig=true},
                new FilterDescriptor(5){Bezeichnung="Anzeige-Tags", Filtertype=typeof(BerichtsmodulAnzeigefilter), Singelton=true},
            ];

        public BerichtTestergebnisseModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }


        public override void LoadNewData(data.QlDataContext db)
        {
            // The descriptor's list and count are overwritten, so category filters created later
            // offer the loaded categories.
            var Kategoriefilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 4).FirstOrDefault();

            // Only undeleted results of the current client with a category that is not blank after
            // trimming count, and Distinct drops repeats. For example "A", "A", "B" yields two
            // entries, but " A" and "A" stay separate because the value itself is not trimmed.
            string[] liste = db.Testergebnisse.Where(TE =>
                    TE.Teilnahmeverlauf.Auftrag.MandantenID == Identity.IdentityManager.ClientId
                 && TE.TechDaten.Geloescht == false
                 && TE.Kategorie != null && !string.IsNullOrEmpty(TE.Kategorie.Trim())
                ).Select(TE => TE.Kategorie)
                .Distinct().ToArray();

            Kategoriefilter.Count = liste.Length;
            Kategoriefilter.TextAuswahlList = liste;

            // Filters already attached get the same list, and the two Changed calls announce that
            // both the options and the selection may have changed.
            foreach (var f in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == Kategoriefilter.FilterID).ToArray())
            {
                f.AuswahlList = liste;

                f.Changed(nameof(f.AuswahlListe));
                f.Changed(nameof(f.Selected));
            }
        }

        public bool IsKategorieSichtbar { get; set; }

        public bool IsTestwertSichtbar { get; set; }

        public bool IsErgebnisSichtbar { get; set; }

        /// <summary>
        /// The first three characters are read as the category, score and verdict flags, with '1'
        /// meaning visible; a shorter string throws IndexOutOfRangeException.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            IsKategorieSichtbar = modul[0] == '1';
            IsTestwertSichtbar = modul[1] == '1';
            IsErgebnisSichtbar = modul[2] == '1';
        }

        /// <summary>
        /// Writes the format DeSerializePropertys reads, e.g. category and verdict visible with
        /// score hidden gives "101".
        /// </summary>
        protected override string SerializePropertys()
        {
            return (IsKategorieSichtbar ? "1" : "0") + (IsTestwertSichtbar ? "1" : "0") + (IsErgebnisSichtbar ? "1" : "0");
        }

        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// The test results of the report's participation that the filters let through (markings, the date chosen by
        /// the date-kind filter in the period, the categories chosen), oldest first; category, score and verdict
        /// only where switched on.
        /// </summary>
        public override System.Collections.IEnumerable GetData(data.QlDataContext db)
        {
            var tvId = Report.TvID;
            // Starts from the undeleted results of the report's participation, then applies the
            // markings filter and, on the next line, the period filter.
            var query = GetMarkierungenQuery(db.Testergebnisse.Where(t => t.TechDaten.Geloescht == false && t.TeilnahmeverlaufID == tvId));
            query = GetZeitraumQuery(query, 2, t => t.Datum, null, t => t.TechDaten.ErstelltDatum, t => t.TechDaten.GeaendertDatum);
            // Takes the non-empty selections of every category filter; when none remain, the
            // category restriction is skipped and all categories pass.
            var kategorien = Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == 4).Select(f => f.Selected).Where(k => !string.IsNullOrEmpty(k)).ToArray();
            if (kategorien.Any()) query = query.Where(t => kategorien.Contains(t.Kategorie));

            // The flags are copied into locals so the query captures plain values and each row
            // gets the same setting.
            bool kategorie = IsKategorieSichtbar, testwert = IsTestwertSichtbar, ergebnis = IsErgebnisSichtbar;
            // Sorting by date before Take keeps the earliest results when CalculateRows cuts the
            // list; ToArray runs the query before the method returns.
            return query.OrderBy(t => t.Datum).Take(CalculateRows).Select(t => new DataClass
            {
                Datum = t.Datum,
                Bezeichnung = t.Bezeichnung,
                Kategorie = kategorie ? t.Kategorie : null,
                Testwert = testwert ? t.Testwert : null,
                Ergebnis = ergebnis ? t.Testurteil : null,
                Show_Kategorie = kategorie,
                Show_Testwert = testwert,
                Show_Ergebnis = ergebnis
            }).ToArray();
        }
    }
}
