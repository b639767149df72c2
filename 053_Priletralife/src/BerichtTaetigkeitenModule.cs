/*
 * Builds a report section that lists the practical placements of one participation, with its own
 * filters and its own set of visible columns. PossibleFilter declares the nine filters this module
 * offers. The goal, occupational-field and company filters hold only a placeholder entry until
 * LoadNewData fills them from the current client's data. GetData reads the report's placements,
 * narrows them by every active filter and turns each one into a DataClass row; a column that is
 * switched off or does not apply stays null. The thirteen column switches are saved as a string of
 * '0' and '1' by SerializePropertys and read back by DeSerializePropertys in the same fixed order.
 */
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;


namespace Priletra.life
{
    public class BerichtTaetigkeitenModule : Berichtsmodul
    {
        /// <summary>
        /// Name shown to the user for this module; ModulBezeichnungIntern below is the spelling
        /// used internally.
        /// </summary>
        public override string ModulBezeichnung { get; set; } = "Praktische Tätigkeiten";
        public override string ModulBezeichnungIntern { get; set; } = "PraktischeTätigkeiten";

        /// <summary>
        /// Filter IDs 1 to 9 here are the same IDs that LoadNewData and GetData look up with
        /// FilterID == n, so renumbering one means changing those lookups too. Descriptors 6, 7 and
        /// 8 start with a single "Nicht geladen" entry and Count 1 until LoadNewData replaces them.
        /// The enum filters take Count from the number of enum values minus one.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = [ 
            new FilterDescriptor(1){ Bezeichnung = "Markierungen", Filtertype=typeof(BerichtsmodulMarkierungsfilter), Singelton=true, ModulAbhängig=true},
            new CountFilterDiscriptor(2){ Bezeichnung = "Datumsfilterart", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false, Count=6,
              AuswahlList = [
                    new WritableTuple<int,string>(0, "Beginn im Zeitraum"),
                    new WritableTuple<int,string>(1, "Ende im Zeitraum"),
                    new WritableTuple<int,string>(2, "Teilweise im Zeitraum"),
                    new WritableTuple<int,string>(3, "Vollständig im Zeitraum"),
                    new WritableTuple<int,string>(4, "Erstellt im Zeitraum"),
                    new WritableTuple<int,string>(5, "Geändert im Zeitraum")
              ]
            },
            new FilterDescriptor(3){ Bezeichnung = "Zeitraum", Filtertype=typeof(BerichtsmodulZeitraumfilter), Singelton=false},
            new CountFilterDiscriptor(4){ Bezeichnung = "Art", Filtertype=typeof(BerichtsmodulEnumAuswahlFilter), Singelton=false, EnumType=typeof(Raldero.Types.Enums.PraktikaArtEnum), Count=Enum.GetValues(typeof(Raldero.Types.Enums.PraktikaArtEnum)).Length-1, ModulAbhängig=true},
            new CountFilterDiscriptor(5){ Bezeichnung = "Status", Filtertype=typeof(BerichtsmodulEnumAuswahlFilter), Singelton=false, EnumType=typeof(Raldero.Types.Enums.AusbildungenStatus), Count=Enum.GetValues(typeof(Raldero.Types.Enums.AusbildungenStatus)).Length-1, ModulAbhängig=true },
            new CountFilterDiscriptor(6){ Bezeichnung = "Praktikumsziel", Filtertype=typeof(BerichtsmodulTextAuswahlFilter), Singelton=false,
                                          TextAuswahlList = ["Nicht geladen"],
                                          Count=1, ModulAbhängig=true },
            new CountFilterDiscriptor(7){ Bezeichnung = "Berufsfeld", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false,
                                          AuswahlList = [new(0, "Nicht geladen")], Count=1, ModulAbhängig=true },
            new CountFilterDiscriptor(8){ Bezeichnung = "Betrieb", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false,
                                          AuswahlList = [new WritableTuple<int,string>(0, "Nicht geladen")],
                                          Count=1, ModulAbhängig=true},
            new FilterDescriptor(9){ Bezeichnung = "Anzeige-Tags", Filtertype=typeof(BerichtsmodulAnzeigefilter), Singelton=true}
        ];

        /// <summary>
        /// Only passes the group on to the base; all filters and column switches keep their
        /// defaults until they are loaded or deserialized.
        /// </summary>
        public BerichtTaetigkeitenModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }

        /// <summary>
        /// Fills the goal, occupational-field and company choices with the current client's records
        /// that are not marked deleted. It updates the descriptors, which later filter instances
        /// read from, and also every filter instance already in Filter, so existing selections see
        /// the new lists.
        /// </summary>
        public override void LoadNewData(QlDataContext db)
        {
            // Looks up descriptor 6 by its ID, not by its position in PossibleFilter.
            var Zielefilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 6).FirstOrDefault();
            // Every matching placement adds its own goal text, so the same goal can appear more
            // than once. Blank or whitespace-only goals are left out.
            var PraktikaTeilnahmen = db.Praktika
                                       .Where(z => z.Teilnahmeverlauf.Auftrag.MandantenID == IdentityManager.ClientId
                                                && z.TechDaten.Geloescht == false
                                                && z.Ziel != null && !string.IsNullOrEmpty(z.Ziel.Trim())
                                             ).Select(z => z.Ziel).ToArray();
            var Berufsfelderfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 7).FirstOrDefault();
            // Each occupational field becomes an (ID, Bezeichnung) pair, and GetData compares the
            // selected ID against Praktikum.Berufsfeld.
            var AnzeigeBerufsfelder = db.Berufsfelder
                .Where(z => z.MandantID == IdentityManager.ClientId && z.TechDaten.Geloescht == false)
                .Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 = z.Bezeichnung }).ToArray();

            var Betriebefilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 8).FirstOrDefault();
            // Only contacts that have a KontaktefilterReg entry whose category has KategorieArt 1
            // are offered as companies. Each one becomes an (ID, Anzeigename) pair.
            var AnzeigeBetrieb = db.Kontakte.Where(z => z.MandantenId == IdentityManager.ClientId && z.TechDaten.Geloescht == false && db.KontaktefilterReg.Where(k => k.KontaktID == z.ID && k.Kategorie.KategorieArt == 1).Any())
                                           .Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 = z.Anzeigename }).ToArray();
            // Count follows the number of loaded goals. Duplicate goal texts are counted each
            // time.
            Zielefilter.Count = PraktikaTeilnahmen.Length;
            Zielefilter.TextAuswahlList = PraktikaTeilnahmen;

            // ToArray takes a snapshot of the matching instances first, so the loop works on a
            // fixed set while it changes them.
            foreach (var Fil in Filter.OfType<BerichtsmodulTextAuswahlFilter>()
                                      .Where(f => f.FilterID == Zielefilter.FilterID)
                                      .ToArray())
            {
                Fil.AuswahlList = PraktikaTeilnahmen;
                Fil.Changed("AuswahlListe"); //wird für die Bindung benutzt und muß dann an der ursprungsEigenschaft geschehen;
                Fil.Changed("Selected");
            }

            // Count covers only the loaded fields. The list assigned next gets one extra entry in
            // front: with 3 fields, Count is 3 and AuswahlList holds 4 entries.
            Berufsfelderfilter.Count = AnzeigeBerufsfelder.Count();
            // Entry 0, "Ohne Berufsfeld", stands for placements without a field. GetData matches
            // it through p.Berufsfeld ?? 0.
            Berufsfelderfilter.AuswahlList = [new(0, "Ohne Berufsfeld"), .. AnzeigeBerufsfelder];
            foreach (var Fil in Filter.OfType<BerichtsmodulAuswahlFilter>()
                                      .Where(f => f.FilterID == Berufsfelderfilter.FilterID)
                                      .ToArray())
            {
                // Existing instances get the loaded fields without the leading 0 entry.
                Fil.AuswahlList = AnzeigeBerufsfelder;
                // If the stored choice is no longer among the loaded IDs, it falls back to 0. For
                // example, Selected 17 with no field 17 loaded becomes 0, which GetData treats as
                // "no field".
                if (!AnzeigeBerufsfelder.Where(k => k.Item1 == Fil.Selected).Any())
                {
                    Fil.Selected = 0;
                }
                Fil.Changed("AuswahlListe"); //wird für die Bindung benutzt und muß dann an der ursprungsEigenschaft geschehen;
                Fil.Changed("Selected");

            }

            // Same pattern as the occupational fields: Count is the number of loaded companies,
            // and the descriptor list gets a leading entry 0, "Ohne Betrieb".
            Betriebefilter.Count = AnzeigeBetrieb.Count();
            Betriebefilter.AuswahlList = [new(0, "Ohne Betrieb"), .. AnzeigeBetrieb];
            foreach (var Fil in Filter.OfType<BerichtsmodulAuswahlFilter>()
                                      .Where(f => f.FilterID == Betriebefilter.FilterID)
                                      .ToList())
            {
                // Instances receive the companies without entry 0. A selected company ID that was
                // not loaded falls back to 0 just below.
                Fil.AuswahlList = AnzeigeBetrieb;
                if (!AnzeigeBetrieb.Where(k => k.Item1 == Fil.Selected).Any())
                {
                    Fil.Selected = 0;
                }
                Fil.Changed("AuswahlListe"); //wird für die Bindung benutzt und muß dann an der ursprungsEigenschaft geschehen;
                Fil.Changed("Selected");

            }
        }
        #region sichtbare Kolonnen
        /// <summary>
        /// Column switches: each one decides whether GetData fills the matching DataClass value and
        /// sets its Show_ flag.
        /// </summary>
        public bool IsTätigkeitsartSichtbar { get; set; }
        public bool IsBerufsfeldSichtbar { get; set; }
        public bool IsStatusSichtbar { get; set; }
        public bool IsBetriebSichtbar { get; set; }
        public bool IsAnsprechpartnerSichtbar { get; set; }
        public bool IsArbeitszeitSichtbar { get; set; }
        public bool IsArbeitsentgeltSichtbar { get; set; }
        public bool IsPraktikumszielSichtbar { get; set; }
        public bool IsMaeSichtbar { get; set; }
        public bool IsAnzahlSichtbar { get; set; }
        public bool IsInhalteSichtbar { get; set; }
        public bool IsBeurteilungSichtbar { get; set; }
        public bool IsBemerkungenSichtbar { get; set; }

        /// <summary>
        /// Position n of the string sets the nth switch, in the same order SerializePropertys
        /// writes them. Any character other than '1' counts as off. A string shorter than 13
        /// characters throws IndexOutOfRangeException. For example, "1010000000001" turns on
        /// Tätigkeitsart, Status and Bemerkungen only.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            IsTätigkeitsartSichtbar = modul[0] == '1';
            IsBerufsfeldSichtbar = modul[1] == '1';
            IsStatusSichtbar = modul[2] == '1';
            IsBetriebSichtbar = modul[3] == '1';
            IsAnsprechpartnerSichtbar = modul[4] == '1';
            IsArbeitszeitSichtbar = modul[5] == '1';
            IsArbeitsentgeltSichtbar = modul[6] == '1';
            IsPraktikumszielSichtbar = modul[7] == '1';
            IsMaeSichtbar = modul[8] == '1';
            IsAnzahlSichtbar = modul[9] == '1';
            IsInhalteSichtbar = modul[10] == '1';
            IsBeurteilungSichtbar = modul[11] == '1';
            IsBemerkungenSichtbar = modul[12] == '1';
        }

        /// <summary>
        /// Writes one character per switch, in exactly the order DeSerializePropertys reads them.
        /// Adding a column means appending it at the same position in both methods.
        /// </summary>
        protected override string SerializePropertys()
            => (IsTätigkeitsartSichtbar ? "1" : "0") +
               (IsBerufsfeldSichtbar ? "1" : "0") +
               (IsStatusSichtbar ? "1" : "0") +
               (IsBetriebSichtbar ? "1" : "0") +
               (IsAnsprechpartnerSichtbar ? "1" : "0") +
               (IsArbeitszeitSichtbar ? "1" : "0") +
               (IsArbeitsentgeltSichtbar ? "1" : "0") +
               (IsPraktikumszielSichtbar ? "1" : "0") +
               (IsMaeSichtbar ? "1" : "0") +
               (IsAnzahlSichtbar ? "1" : "0") +
               (IsInhalteSichtbar ? "1" : "0") +
               (IsBeurteilungSichtbar ? "1" : "0") +
               (IsBemerkungenSichtbar ? "1" : "0");


        #endregion


        /// <summary>
        /// Tells consumers of GetData that each row is a DataClass.
        /// </summary>
        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// The placements of the report's participation that the filters let through (markings, the period's begin,
        /// end, overlap, creation or change, the kinds, states, goals, occupational fields and companies chosen, 0 for
        /// none), earliest first; each column only where switched on, the fields of a work placement only for one.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db)
        {
            // The participation ID is copied into a local first, so the query captures a plain
            // value rather than Report.
            var tvId = Report.TvID;
            // Starts from the participation's placements that are not marked deleted, then applies
            // the marking filter.
            var query = GetMarkierungenQuery(db.Praktika.Where(p => p.TechDaten.Geloescht == false && p.TeilnahmeverlaufID == tvId));
            // 2 is the ID of the Datumsfilterart descriptor. The four selectors give the
            // placement's start, end, creation date and change date, in that order.
            query = GetZeitraumQuery(query, 2, p => p.Zeitraum.Von, p => p.Zeitraum.Bis, p => p.TechDaten.ErstelltDatum, p => p.TechDaten.GeaendertDatum);
            // Only kind filters with IstSelected set take part. With none selected, the query
            // keeps all kinds.
            var arten = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 4 && f.IstSelected).Select(f => f.Selected).ToArray();
            if (arten.Any()) query = query.Where(p => arten.Contains(p.Art));
            // Selected is cast to int? so that Contains can compare it with the nullable p.Status.
            var status = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 5 && f.IstSelected).Select(f => (int?)f.Selected).ToArray();
            if (status.Any()) query = query.Where(p => status.Contains(p.Status));
            // Empty goal selections are dropped. If every goal filter is empty, the goal condition
            // is skipped.
            var ziele = Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == 6).Select(f => f.Selected).Where(z => !string.IsNullOrEmpty(z)).ToArray();
            if (ziele.Any()) query = query.Where(p => ziele.Contains(p.Ziel));
            // Every existing filter 7 instance adds its Selected value, with no IstSelected check.
            // A value of 0 matches placements without a field through p.Berufsfeld ?? 0.
            var berufsfelder = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 7).Select(f => f.Selected).ToArray();
            if (berufsfelder.Any()) query = query.Where(p => berufsfelder.Contains(p.Berufsfeld ?? 0));
            // Companies work the same way: a placement without a company counts as 0, so choosing
            // "Ohne Betrieb" matches it.
            var betriebe = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 8).Select(f => f.Selected).ToArray();
            if (betriebe.Any()) query = query.Where(p => betriebe.Contains(p.BetriebID ?? 0));

            // The two kinds are stored as ints because p.Art is compared as an int, both in the
            // query and in the loop below.
            int anlernen = (int)PraktikaArtEnum.Anlernen, arbeitspraktikum = (int)PraktikaArtEnum.Arbeitspraktikum;
            // Orders by start date and keeps at most CalculateRows placements. The first Select
            // runs as part of the database query and looks up the field's name by ID in a
            // subquery. After ToArray, the second Select runs in memory on the loaded rows.
            return query.OrderBy(p => p.Zeitraum.Von).Take(CalculateRows)
                .Select(p => new
                {
                    p.Zeitraum, p.Bezeichnung, p.Art, p.Status, Betrieb = p.Betrieb.Anzeigename,
                    p.BetriebAnsprechpartner.Name.Vorname, p.BetriebAnsprechpartner.Name.Nachname,
                    p.Arbeitszeit, p.Betrag, p.BetragEinheit, p.BetragFaktor, p.BetragMaE, p.Ziel, p.Inhalte, p.Beurteilung, p.Bemerkungen,
                    Berufsfeld = db.Berufsfelder.Where(bf => bf.ID == p.Berufsfeld).Select(bf => bf.Bezeichnung).FirstOrDefault()
                })
                .ToArray()
                .Select(p =>
                {
                    // arbeit is true for Anlernen and Arbeitspraktikum. Only these two kinds get
                    // the field, pay and count columns, and Mae is shown for Arbeitspraktikum
                    // alone.
                    var arbeit = p.Art == anlernen || p.Art == arbeitspraktikum;
                    // A value is null whenever its column is off or does not apply to this kind,
                    // while the Show_ flags record whether the column is shown. The pay text uses
                    // BetragEinheit: 3 gives Monat, other values above 1 give Woche, 1 gives Tag,
                    // anything else gives Stunde, so Betrag 450 with unit 3 reads "450 pro Monat".
                    // The contact name is built only when a surname exists, and a missing status
                    // reads "kein Status".
                    return new DataClass
                    {
                        Zeitraum = p.Zeitraum,
                        Bezeichnung = p.Bezeichnung,
                        Art = IsTätigkeitsartSichtbar ? EnumFunctions.GetEnumDescription((PraktikaArtEnum)p.Art, true) : null,
                        Berufsfeld = IsBerufsfeldSichtbar && arbeit ? p.Berufsfeld : null,
                        Status = IsStatusSichtbar ? (p.Status != null ? EnumFunctions.GetEnumDescription((AusbildungenStatus)p.Status, true) : "kein Status") : null,
                        Betrieb = IsBetriebSichtbar ? p.Betrieb : null,
                        Ansprechpartner = IsAnsprechpartnerSichtbar && p.Nachname != null ? new NameType { Vorname = p.Vorname, Nachname = p.Nachname }.ToString(NameType.NameFormat.VornameNachname) : null,
                        Arbeitszeit = IsArbeitszeitSichtbar ? p.Arbeitszeit : null,
                        Arbeitsentgelt = p.Betrag != null && IsArbeitsentgeltSichtbar && arbeit ? $"{p.Betrag} pro {(p.BetragEinheit > 1 ? (p.BetragEinheit == 3 ? "Monat" : "Woche") : (p.BetragEinheit == 1 ? "Tag" : "Stunde"))}" : null,
                        Praktikumsziel = IsPraktikumszielSichtbar ? p.Ziel : null,
                        Mae = IsMaeSichtbar && p.Art == arbeitspraktikum ? p.BetragMaE : null,
                        Anzahl = IsAnzahlSichtbar && arbeit ? p.BetragFaktor : null,
                        Inhalte = IsInhalteSichtbar ? p.Inhalte : null,
                        Beurteilung = IsBeurteilungSichtbar ? p.Beurteilung : null,
                        Bemerkungen = IsBemerkungenSichtbar ? p.Bemerkungen : null,
                        Show_Art = IsTätigkeitsartSichtbar,
                        Show_Berufsfeld = IsBerufsfeldSichtbar && arbeit,
                        Show_Status = IsStatusSichtbar,
                        Show_Betrieb = IsBetriebSichtbar,
                        Show_Ansprechpartner = IsAnsprechpartnerSichtbar,
                        Show_Arbeitszeit = IsArbeitszeitSichtbar,
                        Show_Arbeitsentgelt = IsArbeitsentgeltSichtbar && arbeit,
                        Show_Praktikumsziel = IsPraktikumszielSichtbar,
                        Show_Mae = IsMaeSichtbar && p.Art == arbeitspraktikum,
                        Show_Anzahl = IsAnzahlSichtbar && arbeit,
                        Show_Inhalte = IsInhalteSichtbar,
                        Show_Beurteilung = IsBeurteilungSichtbar,
                        Show_Bemerkungen = IsBemerkungenSichtbar
                    };
                }).ToArray();
        }
        /// <summary>
        /// One row of the report. Values are already turned into display text, and each Show_ flag
        /// tells whether its column is shown for this row.
        /// </summary>
        public class DataClass
        { 
            public string Bezeichnung { get; set; }
            public ZeitraumType Zeitraum { get; set; }
            public string Art { get; set; }
            public string Berufsfeld { get; set; }
            public string Status { get; set; }
            public string Betrieb { get; set; }
            public string Ansprechpartner { get; set; }
            public string Arbeitszeit { get; set; }
            public string Arbeitsentgelt { get; set; }
            public string Praktikumsziel { get; set; }
            /// <summary>
            /// Taken from BetragMaE, and filled only for Arbeitspraktikum with its column switched
            /// on.
            /// </summary>
            public double? Mae { get; set; }
            /// <summary>
            /// Taken from BetragFaktor, and filled only for the two work kinds.
            /// </summary>
            public double? Anzahl { get; set; }
            public string Inhalte { get; set; }
            public string Beurteilung { get; set; }
            public string Bemerkungen { get; set; }


            /// <summary>
            /// Show_Berufsfeld, Show_Arbeitsentgelt, Show_Mae and Show_Anzahl also depend on the
            /// placement's kind, so they can differ from row to row; the other flags are the same
            /// for every row.
            /// </summary>
            public bool Show_Art { get; set; }
            public bool Show_Berufsfeld { get; set; }
            public bool Show_Status { get; set; }
            public bool Show_Betrieb { get; set; }
            public bool Show_Ansprechpartner { get; set; }
            public bool Show_Arbeitszeit { get; set; }
            public bool Show_Arbeitsentgelt { get; set; }
            public bool Show_Praktikumsziel { get; set; }
            public bool Show_Mae { get; set; }
            public bool Show_Anzahl { get; set; }
            public bool Show_Inhalte { get; set; }
            public bool Show_Beurteilung { get; set; }
            public bool Show_Bemerkungen { get; set; }
        }
    }
}
