/*
 * Builds the report section that lists the lessons held within one participation. GetData narrows
 * the undeleted lesson records of the report's participation by the markings filter and a period
 * filter. The period can apply to lesson start, creation or change. It then sorts by lesson start,
 * limits the count to CalculateRows and fetches a flat projection from the database. The DataClass
 * rows are then built in memory, with values of hidden columns set to null. All six column flags
 * start visible; SerializePropertys and DeSerializePropertys carry the five flags from Zeitraum to
 * Bemerkungen as '0'/'1' characters.
 */
using Priletra.life.data.ValueTypeClasses;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Priletra.life
{
    public class BerichtUnterrichteModule : Berichtsmodul
    {
        public class DataClass
        {
            /// <summary>
            /// Raw lesson period behind the Zeitraum text; GetData leaves it null when that column
            /// is hidden.
            /// </summary>
            public ZeitraumType _Zeitraum;

            public string? Bezeichnung { get; set; }
            public string? Kurs { get; set; }
            public string? Lehrkraft { get; set; }
            public string? Lerninhalt { get; set; }
            public string? Bemerkungen { get; set; }
            public double? UE { get; set; }

            /// <summary>
            /// With a start, yields the short date and start time plus " - " and the end time if an
            /// end exists, e.g. start 08:00 and end 09:30 give the date, "08:00 - 09:30", formatted
            /// in the current culture. Without a start, a visible column shows " - " and a hidden
            /// one gets null.
            /// </summary>
            public string? Zeitraum
            {
                get
                {
                    if (_Zeitraum != null && _Zeitraum.Von != null)
                    {
                        var z = _Zeitraum;
                        return z.Von.Value.ToShortDateString() + " " + z.Von.Value.ToShortTimeString() + (z.Bis == null ? "" : " - " + z.Bis.Value.ToShortTimeString());
                    }
                    else
                        return Show_Zeitraum == true ? " - " : null;
                }
            }

            public bool? Show_Zeitraum { get; set; }
            public bool? Show_Kurs { get; set; }
            public bool? Show_UE { get; set; }
            public bool? Show_Lehrkraft { get; set; }
            public bool? Show_Lerninhalt { get; set; }
            public bool? Show_Bemerkungen { get; set; }
        }

        public override string ModulBezeichnung { get; set; } = "Durchgeführte Unterrichte";
        public override string ModulBezeichnungIntern { get; set; } = "Unterrichte";
        protected override IEnumerable<Berichtsmodul.FilterDescriptor> PossibleFilter { get; set; } =
            [
                new FilterDescriptor(1){Bezeichnung="Markierungen", Filtertype=typeof(BerichtsmodulMarkierungsfilter), Singelton=true, ModulAbhängig=true},
                new CountFilterDiscriptor(2){Bezeichnung="Datumsfilterart", Filtertype=typeof(BerichtsmodulAuswahlFilter), Singelton=false, Count=3, AuswahlList=[(0,"Unterrichtsbeginn im Zeitraum"),(1,"Erstellt im Zeitraum"), (2,"Geändert im Zeitraum")]},
                new FilterDescriptor(3){Bezeichnung="Zeitraum", Filtertype=typeof(BerichtsmodulZeitraumfilter), Singelton=false},
                new FilterDescriptor(5){Bezeichnung="Anzeige-Tags", Filtertype=typeof(BerichtsmodulAnzeigefilter), Singelton=true},
            ];

        /// <summary>
        /// Each column is visible until DeSerializePropertys sets the stored values.
        /// </summary>
        public bool IsZeitraumSichtbar { get; set; } = true;

        public bool IsKursSichtbar { get; set; } = true;

        public bool IsLehrkraftSichtbar { get; set; } = true;

        public bool IsLehrninhaltSichtbar { get; set; } = true;

        public bool IsBemerkungenSichtbar { get; set; } = true;

        public bool IsUESichtbar { get; set; } = true;

        protected List<Tuple<int, string>> KursPairs;
 
        public BerichtUnterrichteModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {
        }


        /// <summary>
        /// No filter of this module is refilled from the database.
        /// </summary>
        public override void LoadNewData(data.QlDataContext db)
        {
        }

        /// <summary>
        /// Reads five characters in the order SerializePropertys writes them, with '1' meaning
        /// visible; a string shorter than five throws IndexOutOfRangeException.
        /// </summary>
        protected override void DeSerializePropertys(string modul)
        {
            IsZeitraumSichtbar = modul[0]=='1';
            IsKursSichtbar = modul[1]=='1';
            IsLehrkraftSichtbar = modul[2]=='1';
            IsLehrninhaltSichtbar = modul[3] == '1';
            IsBemerkungenSichtbar = modul[4]=='1';
        }

        /// <summary>
        /// E.g. every column visible except remarks gives "11101".
        /// </summary>
        protected override string SerializePropertys()
        {
            return (IsZeitraumSichtbar ? "1" : "0") + (IsKursSichtbar ? "1" : "0")
                 + (IsLehrkraftSichtbar ? "1" : "0") + (IsLehrninhaltSichtbar ? "1" : "0") + (IsBemerkungenSichtbar ? "1" : "0");
        }

        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// The lessons held by the report's participation that the filters let through (markings, the lesson start,
        /// creation or change in the period), earliest first; each column only where switched on.
        /// </summary>
        public override System.Collections.IEnumerable GetData(data.QlDataContext db)
        {
            var tvId = Report.TvID;
            // Starts from the undeleted lessons of the report's participation, then applies the
            // markings filter and, on the next line, the period filter.
            var query = GetMarkierungenQuery(db.Unterrichtsdurchführung.Where(u => u.TechDaten.Geloescht == false && u.TeilnahmeverlaufID == tvId));
            query = GetZeitraumQuery(query, 2, u => u.UE.Zeitraum.Von, null, u => u.TechDaten.ErstelltDatum, u => u.TechDaten.GeaendertDatum);

            // The flags are copied into locals so every row built below uses the same setting.
            bool zeitraum = IsZeitraumSichtbar, kurs = IsKursSichtbar, lehrkraft = IsLehrkraftSichtbar, lerninhalt = IsLehrninhaltSichtbar, bemerkungen = IsBemerkungenSichtbar, ue = IsUESichtbar;
            // Sorting and Take happen in the database query, and ToArray fetches the flat columns.
            // ZeitraumType and the teacher name are then built from the fetched values. A linked
            // teacher with a surname gives "first last" trimmed, so a missing first name with
            // surname "B" yields "B". Without a surname the LehrkraftQL5 text is used instead.
            return query.OrderBy(u => u.UE.Zeitraum.Von).Take(CalculateRows)
                .Select(u => new { u.Thema, u.UE.Zeitraum.Von, u.UE.Zeitraum.Bis, u.UE.UE, Kurs = u.Unterricht.Bezeichnung, u.Lehrkraft.Name.Vorname, u.Lehrkraft.Name.Nachname, u.LehrkraftQL5, u.Lerninhalte, u.Bemerkung })
                .ToArray()
                .Select(u => new DataClass
                {
                    _Zeitraum = zeitraum ? new ZeitraumType(u.Von, u.Bis) : null,
                    Bezeichnung = u.Thema,
                    Kurs = kurs ? u.Kurs : null,
                    Lehrkraft = lehrkraft ? (u.Nachname != null ? $"{u.Vorname} {u.Nachname}".Trim() : u.LehrkraftQL5) : null,
                    Lerninhalt = lerninhalt ? u.Lerninhalte : null,
                    Bemerkungen = bemerkungen ? u.Bemerkung : null,
                    UE = ue ? u.UE : null,
                    Show_Zeitraum = zeitraum,
                    Show_Kurs = kurs,
                    Show_UE = ue,
                    Show_Lehrkraft = lehrkraft,
                    Show_Lerninhalt = lerninhalt,
                    Show_Bemerkungen = bemerkungen
                }).ToArray();
        }
    }
}
