/*
 * Builds the report section for a participant's currently running practical placement: it fetches
 * at most one placement and shapes it into rows for display. Thirteen visibility flags control
 * which fields appear, and they are stored as a string of '0'/'1' characters. SerializePropertys
 * writes that string and DeSerializePropertys reads it back, so both must keep the same flag
 * order. GetData selects non-deleted placements of the report's Teilnahmeverlauf that have status
 * Prozess and whose period covers today, optionally narrowed by the chosen Art filters. It then
 * maps the result to DataClass with per-field Show_ flags that combine the module settings with
 * the placement's Art.
 */
using Microsoft.EntityFrameworkCore;
using seltaniaDevExpress.Bamf;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.ValueTypeClasses;
using Priletra.life.Enumerations;
using Raldero.Types.Enums;
using System.Linq.Expressions;


namespace Priletra.life {
    public class BerichtAktuelleTaetigkeitModule: Berichtsmodul
    {
        public override string ModulBezeichnung { get; set; } = "Praktische Tätigkeit (aktuell)";
        public override string ModulBezeichnungIntern { get; set; } = "PraktischeTätigkeiten";

        /// <summary>
        /// Two filters are offered: a single display-tag filter, and a repeatable enum choice over
        /// PraktikaArtEnum. Its Count is the number of enum values minus one, so an enum with five
        /// values yields a Count of 4.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = [
            new FilterDescriptor(1) {
                Bezeichnung = "Anzeige-Tags",
                Filtertype = typeof(BerichtsmodulAnzeigefilter),
                Singelton = true
            },
            new CountFilterDiscriptor(2) {
                Bezeichnung = "Art",
                Filtertype = typeof(BerichtsmodulEnumAuswahlFilter),
                Singelton = false,
                EnumType = typeof(PraktikaArtEnum),
                Count = typeof(PraktikaArtEnum).GetEnumValues().Length-1,
                ModulAbhängig = true
            }
        ];

        /// <summary>
        /// The group is only handed on to the base class.
        /// </summary>
        public BerichtAktuelleTaetigkeitModule(BerichtsmodulGruppe gruppe) : base(gruppe) { }

        /// <summary>
        /// Each flag maps to one character of the serialized settings string, in the order declared
        /// here: Tätigkeitsart at index 0 through Bemerkungen at index 12.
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
        /// Reads indices 0 to 12, so the string needs at least 13 characters or indexing throws.
        /// Any character other than '1' (including '0') turns a flag off. Reordering these lines
        /// without changing SerializePropertys in the same way swaps settings between fields.
        /// </summary>
        protected override void DeSerializePropertys(string modul) {
            IsTätigkeitsartSichtbar = modul[00] == '1';
            IsBerufsfeldSichtbar = modul[01] == '1';
            IsStatusSichtbar = modul[02] == '1';
            IsBetriebSichtbar = modul[03] == '1';
            IsAnsprechpartnerSichtbar = modul[04] == '1';
            IsArbeitszeitSichtbar = modul[05] == '1';
            IsArbeitsentgeltSichtbar = modul[06] == '1';
            IsPraktikumszielSichtbar = modul[07] == '1';
            IsMaeSichtbar = modul[08] == '1';
            IsAnzahlSichtbar = modul[09] == '1';
            IsInhalteSichtbar = modul[10] == '1';
            IsBeurteilungSichtbar = modul[11] == '1';
            IsBemerkungenSichtbar = modul[12] == '1';
        }
        /// <summary>
        /// Emits exactly 13 characters, one per flag, in the order DeSerializePropertys reads them.
        /// For example, only Tätigkeitsart and Bemerkungen visible gives "1000000000001".
        /// </summary>
        protected override string SerializePropertys() {
            return (IsTätigkeitsartSichtbar ? "1" : "0")
                + (IsBerufsfeldSichtbar ? "1" : "0")
                + (IsStatusSichtbar ? "1" : "0")
                + (IsBetriebSichtbar ? "1" : "0")
                + (IsAnsprechpartnerSichtbar ? "1" : "0")
                + (IsArbeitszeitSichtbar ? "1" : "0")
                + (IsArbeitsentgeltSichtbar ? "1" : "0")
                + (IsPraktikumszielSichtbar ? "1" : "0")
                + (IsMaeSichtbar ? "1" : "0")
                + (IsAnzahlSichtbar ? "1" : "0")
                + (IsInhalteSichtbar ? "1" : "0")
                + (IsBeurteilungSichtbar ? "1" : "0")
                + (IsBemerkungenSichtbar ? "1" : "0");
        }

        /// <summary>
        /// One report row. The value properties hold display-ready text or numbers, and each Show_
        /// property tells the layout whether the matching field is printed for this row.
        /// </summary>
        public class DataClass {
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
            public double? Mae { get; set; }
            public double? Anzahl { get; set; }
            public string Inhalte { get; set; }
            public string Beurteilung { get; set; }
            public string Bemerkungen { get; set; }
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
        /// <summary>
        /// Reports DataClass as the row type of the sequence that GetData returns.
        /// </summary>
        public override System.Type GetDataType {
            get { return typeof(DataClass); }
        }

        /// <summary>
        /// Returns a sequence with zero or one DataClass rows; zero when no placement matches.
        /// </summary>
        public override System.Collections.IEnumerable GetData(QlDataContext db) {
            // The two date bounds form a window covering the whole of today. Von < tomorrow
            // accepts any start up to today 23:59, and Bis >= today accepts an end of today or
            // later. A null bound counts as open. Example: Von today 14:00 and Bis today is
            // included; Bis yesterday is not.
            var tomorrow = DateTime.Now.Date.AddDays(1);
            // Status is compared as an int, so the enum value is cast once here and the query
            // compares against a plain number.
            var ProzessStatus = (int)AusbildungenStatus.Prozess;
            var today = DateTime.Now.Date;

			var erg=db.Praktika
				.AsNoTracking()
				.Where(erg=>
					erg.TechDaten.Geloescht==false
					&& (erg.TeilnahmeverlaufID == Report.TvID)
					&& (erg.Status==ProzessStatus)
					&& (erg.Zeitraum.Von==null || erg.Zeitraum.Von<tomorrow) 
					&& (erg.Zeitraum.Bis==null || erg.Zeitraum.Bis >=today)
				);
			// Collects the selected Art value of every enum choice filter. If the list is empty,
			// no Art restriction is applied and every Art qualifies.
			var PraktikaArt = (from f in Filter.OfType<BerichtsmodulEnumAuswahlFilter>() select f.Selected).ToList();
			if (PraktikaArt.Any()) erg = erg.Where(erg => PraktikaArt.Contains(erg.Art));
			// Limits the result to a single placement; no ordering is applied before it.
			erg = erg.Take(1);

			// Both branches produce the same rows, but only this one adds the Berufsfeld lookup to
			// the query. Because the flag is already true here, Show_Berufsfeld only needs to
			// check the Art.
			if (IsBerufsfeldSichtbar) {
                // The query runs at ToArray, and the mapping afterwards happens in memory.
                // Arbeitsentgelt is set only when Betrag is present, the flag is on and Art is
                // Anlernen or Arbeitspraktikum; otherwise it is null. The unit follows
                // BetragEinheit: 3 is "Monat", any other value above 1 is "Woche", 1 is "Tag", and
                // 0 or below is "Stunde". Example: Betrag 450 with unit 3 gives "450 pro Monat".
                return (
                    from e in erg
                    select new {
                        // In the mapping, a null Status becomes "kein Status", and a missing
                        // contact name becomes an empty string. Mae is shown only for
                        // Arbeitspraktikum. Berufsfeld, Arbeitsentgelt, Praktikumsziel and Anzahl
                        // are shown only for Arbeitspraktikum or Anlernen, and the remaining
                        // fields follow their flags alone.
                        e.Zeitraum,
                        e.Bezeichnung,
                        e.Art,
                        e.Status,
                        e.Betrieb.Anzeigename,
                        e.BetriebAnsprechpartner.Name,
                        e.Arbeitszeit,
                        e.Betrag,
                        e.BetragEinheit,
                        e.BetragFaktor,
                        e.BetragMaE,
                        e.Ziel,
                        e.Inhalte,
                        e.Beurteilung,
                        e.Bemerkungen,
                        Berufsfeld = db.Berufsfelder.Where(bf => bf.ID == e.Berufsfeld).Select(bf => bf.Bezeichnung).FirstOrDefault()
                    }).ToArray()
                    .Select(d => new DataClass() {
                        Zeitraum = d.Zeitraum,
                        Bezeichnung = d.Bezeichnung,
                        Art = EnumFunctions.GetEnumDescription((PraktikaArtEnum)d.Art, true),
                        Status = d.Status!=null? EnumFunctions.GetEnumDescription((AusbildungenStatus)d.Status, true) :"kein Status",
                        Betrieb = d.Anzeigename,  
                        Ansprechpartner = d.Name != null ? d.Name.ToString(NameType.NameFormat.VornameNachname) : "",
                        Arbeitszeit=d.Arbeitszeit,
                        Arbeitsentgelt = (d.Betrag!=null && IsArbeitsentgeltSichtbar && (d.Art == (int)PraktikaArtEnum.Anlernen || d.Art == (int)PraktikaArtEnum.Arbeitspraktikum)) ? $"{d.Betrag} pro {(d.BetragEinheit > 1 ? (d.BetragEinheit == 3 ? "Monat" : "Woche") : (d.BetragEinheit == 1 ? "Tag" : "Stunde"))}" : null,
                        Praktikumsziel = d.Ziel,
                        Mae = d.BetragMaE,
                        Anzahl = d.BetragFaktor,
                        Inhalte = d.Inhalte,
                        Beurteilung = d.Beurteilung,
                        Bemerkungen = d.Bemerkungen,
                        Berufsfeld = d.Berufsfeld,

                        Show_Art = IsTätigkeitsartSichtbar,
                        Show_Berufsfeld = (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen),
                        Show_Status = IsStatusSichtbar,
                        Show_Betrieb = IsBetriebSichtbar,
                        Show_Ansprechpartner = IsAnsprechpartnerSichtbar,
                        Show_Arbeitszeit = IsArbeitszeitSichtbar,
                        Show_Arbeitsentgelt = (IsArbeitsentgeltSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Praktikumsziel = (IsPraktikumszielSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Mae = (IsMaeSichtbar && d.Art == (int)PraktikaArtEnum.Arbeitspraktikum),
                        Show_Anzahl = (IsAnzahlSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Inhalte = IsInhalteSichtbar,
                        Show_Beurteilung = IsBeurteilungSichtbar,
                        Show_Bemerkungen = IsBemerkungenSichtbar

                    });
            } else {
                // Without the Berufsfeld flag the lookup is left out, so Berufsfeld stays null.
                // Show_Berufsfeld still evaluates the flag and therefore comes out false.
                return (
                    from e in erg
                    select new {
                        // Apart from Berufsfeld, this mapping uses the same rules as the branch
                        // above, including the Arbeitsentgelt unit text and the Art-dependent
                        // Show_ flags, so changes to one branch must be repeated in the other.
                        e.Zeitraum,
                        e.Bezeichnung,
                        e.Art,
                        e.Status,
                        e.Betrieb.Anzeigename,
                        e.BetriebAnsprechpartner.Name,
                        e.Arbeitszeit,
                        e.Betrag,
                        e.BetragEinheit,
                        e.BetragFaktor,
                        e.BetragMaE,
                        e.Ziel,
                        e.Inhalte,
                        e.Beurteilung,
                        e.Bemerkungen
                    }).ToArray()
                    .Select(d => new DataClass() {
                        Zeitraum = d.Zeitraum,
                        Bezeichnung = d.Bezeichnung,

                        Art = EnumFunctions.GetEnumDescription((PraktikaArtEnum)d.Art, true),
                        Status = d.Status!=null? EnumFunctions.GetEnumDescription((AusbildungenStatus)d.Status, true) :"kein Status",
                        Betrieb = d.Anzeigename,
                        Ansprechpartner = d.Name != null ? d.Name.ToString(NameType.NameFormat.VornameNachname) : "",
                        Arbeitszeit = d.Arbeitszeit,
                        Arbeitsentgelt = (d.Betrag!=null && IsArbeitsentgeltSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)) ? $"{d.Betrag} pro {(d.BetragEinheit > 1 ? (d.BetragEinheit == 3 ? "Monat" : "Woche") : (d.BetragEinheit == 1 ? "Tag" : "Stunde"))}" : null,
                        Praktikumsziel = d.Ziel,
                        Mae = d.BetragMaE,
                        Anzahl = d.BetragFaktor,
                        Inhalte = d.Inhalte,
                        Beurteilung = d.Beurteilung,
                        Bemerkungen = d.Bemerkungen,

                        Show_Art = IsTätigkeitsartSichtbar,
                        Show_Berufsfeld = (IsBerufsfeldSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Status = IsStatusSichtbar,
                        Show_Betrieb = IsBetriebSichtbar,
                        Show_Ansprechpartner = IsAnsprechpartnerSichtbar,
                        Show_Arbeitszeit = IsArbeitszeitSichtbar,
                        Show_Arbeitsentgelt = (IsArbeitsentgeltSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Praktikumsziel = (IsPraktikumszielSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Mae = (IsMaeSichtbar && d.Art == (int)PraktikaArtEnum.Arbeitspraktikum),
                        Show_Anzahl = (IsAnzahlSichtbar && (d.Art == (int)PraktikaArtEnum.Arbeitspraktikum || d.Art == (int)PraktikaArtEnum.Anlernen)),
                        Show_Inhalte = IsInhalteSichtbar,
                        Show_Beurteilung = IsBeurteilungSichtbar,
                        Show_Bemerkungen = IsBemerkungenSichtbar
                    });
            }
        }
    }
}
