/*
 * Builds a report block listing one participation's training modules, optionally with their
 * sections. A fixed set of filter descriptors with IDs 1 to 7 is declared once; LoadNewData fills
 * the category choices from the database; GetData reads the chosen filter instances by those IDs
 * to narrow and sort a database query, then blanks out columns that are switched off. Which
 * columns show is kept in boolean flags that are saved and restored as a ten-character string of
 * '1' and '0'.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;

namespace Priletra.life {
    /// <summary>
    /// Report block for training modules and their sections; the base class supplies Report,
    /// Filter, CalculateRows and the period helper used in GetData.
    /// </summary>
    public class BerichtBausteineModule:Berichtsmodul {
        public override string ModulBezeichnung {get;set;}="Bausteine und Abschnitte";
        public override string ModulBezeichnungIntern {get;set;}="BausteineAbschnitte";
        
        /// <summary>
        /// Unlike the other visibility flags, which start false, sections are shown by default
        /// until a saved string says otherwise.
        /// </summary>
        public bool IsAbschnittSichtbar { get; set; }=true;
        
        /// <summary>
        /// GetData and LoadNewData find these entries only by their numeric IDs, so renumbering one
        /// means changing those lookups too. For the list filters, Count is one less than the
        /// number of choices, e.g. three parties give Count 2. The category entry starts with a
        /// single placeholder choice until LoadNewData replaces it.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter {get;set;}=[new CountFilterDiscriptor(1) { Bezeichnung="Beteiligung", Filtertype=typeof(BerichtsmodulAuswahlFilter),AuswahlList=[new WritableTuple<int,string>(0,"Schule"),new WritableTuple<int, string>(1, "Betrieb"), new WritableTuple<int, string>(2, "Bildungsträger")], Singelton=false , Count=2, ModulAbhängig=true},
                                                                    new CountFilterDiscriptor(2) { Bezeichnung = "Datumsfilterart", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false,Count=6, 
                                                                                                            AuswahlList = [new WritableTuple<int, string>(0, "Beginn im Zeitraum"),
                                                                                                                                 new WritableTuple<int, string>(1, "Ende im Zeitraum"),
                                                                                                                                 new WritableTuple<int,string>(2, "Teilweise im Zeitraum"),
                                                                                                                                 new WritableTuple<int, string>(3, "Vollständig im Zeitraum"),
                                                                                                                                 new WritableTuple<int,string>(4, "Erstellt im Zeitraum"),
                                                                                                                                 new WritableTuple<int, string>(5, "Geändert im Zeitraum")] },
                                                                    new FilterDescriptor(3) { Bezeichnung = "Zeitraum", Filtertype= typeof(BerichtsmodulZeitraumfilter), Singelton = false },
                                                                    new CountFilterDiscriptor(4) { Bezeichnung="Wertung", Filtertype=typeof(BerichtsmodulEnumAuswahlFilter), EnumType=typeof(LehrplanStatus), Singelton=false , Count=typeof(LehrplanStatus).GetEnumValues().Length-1, ModulAbhängig=true},
                                                                    new CountFilterDiscriptor(5) { Bezeichnung="Bausteinart", Filtertype=typeof(BerichtsmodulAuswahlFilter),AuswahlList=[new WritableTuple<int, string>(0, "Allgemein"), new WritableTuple<int, string>(1, "Ausbildungsbausteine"),new WritableTuple<int,string>(2,"Qualifizierungsbausteine")], Singelton=false, Count=2, ModulAbhängig=true},
                                                                    new CountFilterDiscriptor(6) { Bezeichnung="Kategorie", Filtertype=typeof(BerichtsmodulTextAuswahlFilter), TextAuswahlList=["Nicht geladen"], Singelton=false, Count=1, ModulAbhängig=true},
                                                                    new FilterDescriptor(7) { Bezeichnung="Anzeige-Tags", Filtertype=typeof(BerichtsmodulAnzeigefilter),Singelton=true},
                                                                   ];
        public BerichtBausteineModule(BerichtsmodulGruppe gruppe) : base(gruppe){
        }

        /// <summary>
        /// Must run before categories can be chosen, since it replaces the placeholder list on both
        /// the descriptor and any category filters already in use.
        /// </summary>
        public override void LoadNewData(data.QlDataContext db){
            
            var Kompetenzfilter=(PossibleFilter.OfType<CountFilterDiscriptor>().Where(f=>f.FilterID==6).FirstOrDefault());
            // Distinct works on the raw values, so entries differing only by surrounding spaces
            // both appear, while entries that are empty after trimming are left out.
            var bausteinKategorien=db.BausteineTnAbschnitte.Where(z=>z.Kategorie!=null && !string.IsNullOrEmpty(z.Kategorie.Trim())).Select(z=>z.Kategorie).Distinct().ToArray();
            // Keeps Count as the last index, e.g. four categories give 3; with no categories at
            // all it becomes -1.
            Kompetenzfilter.Count=bausteinKategorien.Length-1;
            Kompetenzfilter.TextAuswahlList=bausteinKategorien;
            // The matches are copied to an array first, so the loop does not enumerate Filter
            // while it notifies each filter that its choices and its selection changed.
            foreach (var Auswahl in Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f=>f.FilterID== Kompetenzfilter.FilterID).ToArray()) {
                Auswahl.AuswahlList=bausteinKategorien;
                Auswahl.Changed("AuswahlListe");
                Auswahl.Changed(nameof(Auswahl.Selected));
            }
        }

        public bool IsZeitraumSichtbar { get; set; }
        public bool IsTnNummerSichtbar { get; set; }
        public bool IsWertungSichtbar { get; set; }
        public bool IsBemerkungenSichtbar { get; set; }
        
        public bool IsAbschnittZeitraumSichtbar { get; set; }
        public bool IsAbschnittKategorieSichtbar { get; set; }
        public bool IsAbschnittInhaltSichtbar { get; set; }
        public bool IsAbschnittVerfahrenSichtbar { get; set; }
        public bool IsAbschnittBewertungSichtbar { get; set; }

        
        /// <summary>
        /// Expects at least ten characters in the order SerializePropertys writes them; a shorter
        /// string throws. Only '1' sets a flag, every other character clears it, e.g. "1010000001"
        /// shows sections, participant number and section assessment only.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            IsAbschnittSichtbar=modul[0]=='1';
            IsZeitraumSichtbar=modul[1]=='1';
            IsTnNummerSichtbar=modul[2]=='1';
            IsWertungSichtbar=modul[3]=='1';
            IsBemerkungenSichtbar=modul[4]=='1';
            
            IsAbschnittZeitraumSichtbar = modul[5] == '1';
            IsAbschnittKategorieSichtbar = modul[6] == '1';
            IsAbschnittInhaltSichtbar = modul[7] == '1';
            IsAbschnittVerfahrenSichtbar = modul[8] == '1';
            IsAbschnittBewertungSichtbar=modul[9]=='1';
        }
        
        /// <summary>
        /// Writes module columns at positions 0 to 4 and section columns at 5 to 9; this order must
        /// stay in step with DeSerializePropertys, or saved reports restore the wrong flags.
        /// </summary>
        protected override string SerializePropertys()
        {
            var result=(this.IsAbschnittSichtbar ? "1" : "0") + (this.IsZeitraumSichtbar ? "1" : "0") + (this.IsTnNummerSichtbar ? "1" : "0")+ (this.IsWertungSichtbar ? "1" : "0")+  (this.IsBemerkungenSichtbar ? "1" : "0");
            return  result+(this.IsAbschnittZeitraumSichtbar ? "1" : "0") + (this.IsAbschnittKategorieSichtbar ? "1" : "0") + (this.IsAbschnittInhaltSichtbar ? "1" : "0") + (this.IsAbschnittVerfahrenSichtbar ? "1" : "0") + (this.IsAbschnittBewertungSichtbar ? "1" : "0");
        }
        
        /// <summary>
        /// Tells the report layout which row shape GetData returns.
        /// </summary>
        public override Type GetDataType => typeof(DataClassBaustein);

        /// <summary>
        /// The training modules of the report's participation that the filters let through (the parties involved,
        /// the period's begin, end, overlap, creation or change, the ratings and module kinds chosen, and with a
        /// category only the modules holding a section of it), in their order, each with its sections where switched
        /// on; each column only where switched on.
        /// </summary>
        public override System.Collections.IEnumerable GetData(data.QlDataContext db)
        {
            // Starts from this participation's modules that are not marked deleted; the period
            // filter is applied by the base helper, given selectors for begin, end, creation and
            // change date.
            var tvId = Report.TvID;
            var query = db.BausteineTn.Where(b => b.TechDaten.Geloescht == false && b.TeilnahmeverlaufID == tvId);
            query = GetZeitraumQuery(query, 2, b => b.Zeitraum.Von, b => b.Zeitraum.Bis, b => b.TechDaten.ErstelltDatum, b => b.TechDaten.GeaendertDatum);
            // Every participation filter contributes its selection and these are joined by OR;
            // with no such filter the query is not narrowed. Selections 0 and 2, for example, keep
            // modules involving a school or an education provider.
            var beteiligt = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 1).Select(f => f.Selected).ToArray();
            if (beteiligt.Any())
            {
                // Copying the choices into locals lets the query carry plain true or false values
                // instead of array lookups.
                bool schule = beteiligt.Contains(0), betrieb = beteiligt.Contains(1), traeger = beteiligt.Contains(2);
                query = query.Where(b => (schule && b.BeteiligtSchule) || (betrieb && b.BeteiligtBetrieb) || (traeger && b.BeteiligtTraeger));
            }
            // Only rating filters with a selection count, and their selections are compared with
            // the stored rating as text.
            var wertungen = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 4 && f.IstSelected).Select(f => f.Selected.ToString()).ToArray();
            if (wertungen.Any()) query = query.Where(b => wertungen.Contains(b.Wertung));
            var arten = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 5).Select(f => f.Selected).ToArray();
            if (arten.Any())
            {
                bool allgemein = arten.Contains(0), ausbildung = arten.Contains(1), qualifizierung = arten.Contains(2);
                // "General" means the curriculum is neither of the two special module kinds, so
                // the three choices never overlap.
                query = query.Where(b => (allgemein && !(b.Lehrplan is LehrpläneAusbildungsbausteine) && !(b.Lehrplan is LehrpläneQualifizierungsbausteine))
                    || (ausbildung && b.Lehrplan is LehrpläneAusbildungsbausteine) || (qualifizierung && b.Lehrplan is LehrpläneQualifizierungsbausteine));
            }
            // Empty category selections are dropped so that an unset filter does not exclude
            // everything.
            var kategorien = Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == 6).Select(f => f.Selected).Where(k => !string.IsNullOrEmpty(k)).ToArray();
            // Keeps a module only if at least one of its undeleted sections has a chosen category.
            if (kategorien.Any()) query = query.Where(b => b.Abschnitte.Any(a => a.TechDaten.Geloescht == false && kategorien.Contains(a.Kategorie)));

            // The same category rule is applied again to the sections below, so a module kept for
            // one matching section lists only its matching sections.
            var alleKategorien = !kategorien.Any();
            // Sorting by position and then begin happens before the row limit, so the limit keeps
            // the first modules in report order. The section title joins number and name, e.g. "3"
            // and "Safety" become "3. Safety"; without a name the topic is used, and the topic
            // also fills the contents column.
            var bausteine = query.OrderBy(b => b.Reihenfolge).ThenBy(b => b.Zeitraum.Von).Take(CalculateRows)
                .Select(b => new TmpClass
                {
                    Baustein = b,
                    Abschnitte = b.Abschnitte
                        .Where(a => a.TechDaten.Geloescht == false && (alleKategorien || kategorien.Contains(a.Kategorie)))
                        .OrderBy(a => a.Reihenfolge)
                        .Select(a => new DataClassAbschnitt
                        {
                            Abschnitt = (a.Abschnitt != null && a.Abschnitt != "" ? a.Abschnitt + ". " : "") + (a.Abschnittsname != null && a.Abschnittsname != "" ? a.Abschnittsname : a.Thema),
                            Zeitraum = a.Zeitraum,
                            Kategorie = a.Kategorie,
                            Inhalte = a.Thema,
                            Verfahren = a.Methode,
                            Bewertung = a.Bewertung
                        }).ToList()
                }).ToArray();

            // The query has already been read into memory, so this second pass runs locally. A
            // numeric rating such as "2" is shown as the description of that LehrplanStatus value,
            // while any other text is passed through unchanged.
            bool zeitraum = IsZeitraumSichtbar, tnNummer = IsTnNummerSichtbar, wertung = IsWertungSichtbar, bemerkungen = IsBemerkungenSichtbar;
            return bausteine.Select(t => new DataClassBaustein
            {
                Bezeichnung = t.Baustein.Bezeichnung,
                Zeitraum = zeitraum ? t.Baustein.Zeitraum : null,
                TnNummer = tnNummer ? t.Baustein.TnNr : null,
                Wertung = wertung ? (int.TryParse(t.Baustein.Wertung, out var w) ? EnumFunctions.GetEnumDescription((LehrplanStatus)w, true) : t.Baustein.Wertung) : null,
                Bemerkungen = bemerkungen ? t.Baustein.Bemerkungen : null,
                Show_Zeitraum = zeitraum,
                Show_TnNummer = tnNummer,
                Show_Wertung = wertung,
                Show_Bemerkungen = bemerkungen,
                Abschnitte = !IsAbschnittSichtbar ? null : t.Abschnitte.Select(a =>
                {
                    // Changes the section objects in place: hidden values become null and the
                    // matching Show flags tell the layout which columns to draw. The ToArray below
                    // forces this to run before the data is returned.
                    a.Zeitraum = IsAbschnittZeitraumSichtbar ? a.Zeitraum : null;
                    a.Kategorie = IsAbschnittKategorieSichtbar ? a.Kategorie : null;
                    a.Inhalte = IsAbschnittInhaltSichtbar ? a.Inhalte : null;
                    a.Verfahren = IsAbschnittVerfahrenSichtbar ? a.Verfahren : null;
                    a.Bewertung = IsAbschnittBewertungSichtbar ? a.Bewertung : null;
                    a.Show_Zeitraum = IsAbschnittZeitraumSichtbar;
                    a.Show_Kategorie = IsAbschnittKategorieSichtbar;
                    a.Show_Inhalte = IsAbschnittInhaltSichtbar;
                    a.Show_Verfahren = IsAbschnittVerfahrenSichtbar;
                    a.Show_Bewertung = IsAbschnittBewertungSichtbar;
                    return a;
                }).ToArray()
            }).ToArray();
        }
                
        /// <summary>
        /// One report row per module; each value is null when its Show flag is false.
        /// </summary>
        public class DataClassBaustein {
            public string Bezeichnung { get; set; }
            public ZeitraumType Zeitraum { get; set; }
            public string TnNummer { get; set; }
            public string Wertung { get; set; }
            public string Bemerkungen { get; set; }
            
            public bool Show_Zeitraum { get; set; }
            public bool Show_TnNummer { get; set; }
            public bool Show_Wertung { get; set; }
            public bool Show_Bemerkungen { get; set; }
            /// <summary>
            /// Null when sections are switched off, otherwise the sections in their own order,
            /// possibly none.
            /// </summary>
            public IEnumerable<DataClassAbschnitt>? Abschnitte { get; set; }
        }


        /// <summary>
        /// One section line under a module, with the same pairing of value and Show flag.
        /// </summary>
        public class DataClassAbschnitt {
            public string Abschnitt { get; set; }
            public ZeitraumType Zeitraum { get; set; }
            public string Kategorie { get; set; }
            public string Inhalte { get; set; }
            public string Verfahren { get; set; }
            public string Bewertung { get; set; }
            
            public bool Show_Zeitraum { get; set; }
            public bool Show_Kategorie { get; set; }
            public bool Show_Inhalte { get; set; }
            public bool Show_Verfahren { get; set; }
            public bool Show_Bewertung { get; set; }
        }

        /// <summary>
        /// Carries each module entity together with its already projected sections from the
        /// database query into the in-memory shaping in GetData.
        /// </summary>
        private class TmpClass {
            public BausteineTn Baustein;
            public IEnumerable<DataClassAbschnitt>? Abschnitte;
        }

        
    }
}
