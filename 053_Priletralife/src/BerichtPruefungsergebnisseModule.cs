/*
 * Lists the exam results of the report's participation as report rows. The filter table declares
 * which filter kinds the module offers, and GetData looks filters up by the ids given there.
 * GetData starts from the non-deleted results of the participation, narrows them by markings, date
 * range, exam kind and exam state, then projects them into DataClass rows. The four visibility
 * switches are kept as a string of '0'/'1' characters, and they decide which fields GetData fills
 * and which Show_ flags it sets.
 */
using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Raldero.Infrastructure;
using Raldero.Types.Enums;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class BerichtPruefungsergebnisseModule : Berichtsmodul
    {
        public override string ModulBezeichnung { get; set; } = "Prüfungsergebnisse";
        public override string ModulBezeichnungIntern { get; set; } = "Prüfungsergebnisse";

        public bool IsStatusSichtbar { get; set; } = true;

        /// <summary>
        /// Filter ids matter: GetData passes 2 to GetZeitraumQuery and selects enum choices by ids
        /// 4 and 5. For 4 and 5, Count is one less than the number of enum values, so an enum with
        /// five members allows four choice filters.
        /// </summary>
        protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {
            new(1) { Bezeichnung = "Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },
            new CountFilterDiscriptor(2) { Bezeichnung = "Datumsfilterart", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, Count = 3, AuswahlList = [
                new (0, "Datum im Zeitraum"),
                new (1, "Erstellt im Zeitraum"),
                new (2, "Geändert im Zeitraum")] },
            new(3) { Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false},
            new CountFilterDiscriptor(4) { Bezeichnung = "Prüfungsart", Filtertype = typeof(BerichtsmodulEnumAuswahlFilter), Singelton = false, EnumType = typeof(Raldero.Types.Enums.Prüfungsarten), Count = Enum.GetValues<Raldero.Types.Enums.Prüfungsarten>().Length-1, ModulAbhängig = true },
            new CountFilterDiscriptor(5) { Bezeichnung = "Prüfungsstatus", Filtertype = typeof(BerichtsmodulEnumAuswahlFilter), Singelton = false, EnumType = typeof(Raldero.Types.Enums.Prüfungsstatus), Count = Enum.GetValues<Raldero.Types.Enums.Prüfungsstatus>().Length-1, ModulAbhängig = true },
            new(6) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true },
        };

        public BerichtPruefungsergebnisseModule(BerichtsmodulGruppe gruppe) : base(gruppe) { }

        public bool IsBemerkungenSichtbar { get; set; }
        public bool IsNoteSichtbar { get; set; }
        public bool IsBewertungSichtbar { get; set; }

        protected override void DeSerializePropertys(string modul)
        {
            // Each character position holds one flag, for example "101" gives Bemerkungen on,
            // Status off, Note on. The string needs at least three characters. With only three,
            // IsBewertungSichtbar keeps its current value.
            IsBemerkungenSichtbar = modul[0] == '1';
            IsStatusSichtbar = modul[1] == '1';
            IsNoteSichtbar = modul[2] == '1';
            if (modul.Length > 3)
                IsBewertungSichtbar = modul[3] == '1';
        }
        protected override string SerializePropertys()
        {
            // Always writes four characters, in the order DeSerializePropertys reads them; every
            // switch on except Status gives "1011".
            return (IsBemerkungenSichtbar ? "1" : "0") +
                   (IsStatusSichtbar ? "1" : "0") +
                   (IsNoteSichtbar ? "1" : "0") + 
                   (IsBewertungSichtbar ? "1" : "0");
        }

        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// The exam results of the report's participation that the filters let through (markings, the date chosen by
        /// the date-kind filter in the period, the exam kinds and states chosen), oldest first; remark, state, mark
        /// and verbal rating only where switched on.
        /// </summary>
        public override System.Collections.IEnumerable GetData(data.QlDataContext db)
        {
            // The id is copied into a local, so the query expression captures a plain value rather
            // than the report object.
            var tvId = Report.TvID;
            var query = GetMarkierungenQuery(db.Pruefungsergebnisse.Where(p => p.TechDaten.Geloescht == false && p.TeilnahmeverlaufID == tvId));
            // Filter 2 picks which of the given date selectors the Zeitraum filter is applied to.
            query = GetZeitraumQuery(query, 2, p => p.Datum, null, p => p.TechDaten.ErstelltDatum, p => p.TechDaten.GeaendertDatum);
            // Takes the values of all selected exam-kind filters. An empty array leaves the query
            // unrestricted, because the Where is only added when something is selected.
            var arten = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 4 && f.IstSelected).Select(f => f.Selected).ToArray();
            if (arten.Any()) query = query.Where(p => arten.Contains(p.Pruefungsart));
            var status = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 5 && f.IstSelected).Select(f => f.Selected).ToArray();
            if (status.Any()) query = query.Where(p => status.Contains(p.Status));

            // Flags are copied into locals so the projection uses fixed values. Hidden fields come
            // back null, while the Show_ flags still tell the layout what to display.
            bool bemerkung = IsBemerkungenSichtbar, statusSichtbar = IsStatusSichtbar, note = IsNoteSichtbar, bewertung = IsBewertungSichtbar;
            // Oldest first and capped at CalculateRows rows; ToArray runs the query before the
            // method returns.
            return query.OrderBy(p => p.Datum).Take(CalculateRows).Select(p => new DataClass
            {
                StatusInt = p.Status,
                ArtInt = p.Pruefungsart,
                Datum = p.Datum,
                Bemerkung = bemerkung ? p.Bemerkungen : null,
                Note = note ? p.Note : null,
                Bewertung = bewertung ? p.NoteAlpha : null,
                Show_Bemerkung = bemerkung,
                Show_Status = statusSichtbar,
                Show_Note = note,
                Show_Bewertung = bewertung
            }).ToArray();
        }

        public class DataClass
        {
            public int StatusInt;
            /// <summary>
            /// Status and Art are not stored as text; they turn the stored ints into enum
            /// descriptions each time they are read.
            /// </summary>
            public string Status => EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Prüfungsstatus)StatusInt, true);

            public int ArtInt;
            public string Art => EnumFunctions.GetEnumDescription((Raldero.Types.Enums.Prüfungsarten)ArtInt, true);

            public string Bemerkung { get; set; }

            public DateTime? Datum { get; set; }

            public double? Note { get; set; }
            public string Bewertung { get; set; }

            public bool Show_Bemerkung { get; set; }
            public bool Show_Status { get; set; }
            public bool Show_Note { get; set; }
            public bool Show_Bewertung { get; set; }
            public bool Show_Markierungen { get; set; }
        }
    }
}
