/*
 * Builds the report section that lists the stages of one participation history, with date, site
 * and status filters and switchable columns. LoadNewData fills the site choices from the current
 * client's company addresses and updates any site filter already placed. GetData then reads the
 * placed filters to narrow the stages of the report's history and returns DataClass rows, the type
 * GetDataType reports. The five column switches are saved as a string of five 0s and 1s by
 * SerializePropertys and read back in the same order by DeSerializePropertys.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlTypes;
using System.Linq;

using DevExpress.Data.Filtering;

using Priletra.life.data.EntityClasses;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.UI;

using Raldero.Infrastructure;
using Raldero.Types.Enums;



namespace Priletra.life;

public class BerichtMassnahmeabschnitteModule : Berichtsmodul
{
    public override string ModulBezeichnung { get;  set; } = "Maßnahmeabschnitte";
    public override string ModulBezeichnungIntern { get; set; } = "Maßnahmeabschnitte";
    /// <summary>
    /// LoadNewData and GetData look these descriptors up by ID, 1 to 5. The site list holds only a
    /// placeholder until LoadNewData replaces it. The status count is one less than the number of
    /// Teilnahmestatus values.
    /// </summary>
    protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } = new FilterDescriptor[]
        {

        new CountFilterDiscriptor(1) {
            // Count matches the six date modes listed below, which are numbered 0 to 5.
            Bezeichnung = "Datumsfilterart", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, Count = 6,
            AuswahlList = new[] { new WritableTuple<int, string>(0, "Beginn im Zeitraum") , new WritableTuple<int, string>(1, "Ende im Zeitraum"),
            new WritableTuple<int, string>(2, "Teilweise im Zeitraum"), new WritableTuple<int, string>(3, "Vollständig im Zeitraum"),
            new WritableTuple<int, string>(4, "Erstellt im Zeitraum"), new WritableTuple<int, string>(5, "Geändert im Zeitraum")}

        },
        new FilterDescriptor(2) {  Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false},
        new CountFilterDiscriptor(3) {  Bezeichnung = "Standort", Filtertype = typeof(BerichtsmodulAuswahlFilter),
        AuswahlList = new[] { new WritableTuple<int, string>(0, "Nicht geladen")} , Singelton = false,  Count = 1, ModulAbhängig = true },
        new CountFilterDiscriptor(4) {  Bezeichnung = "Status", Filtertype = typeof(BerichtsmodulEnumAuswahlFilter), Singelton = false,  ModulAbhängig = true, EnumType = typeof(Teilnahmestatus), Count = Enum.GetValues(typeof(Teilnahmestatus)).Length - 1 },
        new FilterDescriptor(5) {  Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true }
        };

    public BerichtMassnahmeabschnitteModule(BerichtsmodulGruppe gruppe) : base(gruppe)
        {

        }

        public override void LoadNewData(data.QlDataContext db)
        {
            // Descriptor 3 must stay in PossibleFilter, because the lines below use the result
            // without a null check.
            var Standortfilter = PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 3).FirstOrDefault();
            // Only addresses of the signed-in client (IdentityManager.ClientId) that are not
            // deleted become choices, keyed by address ID.
            var z = db.FirmenAdressen.Where(z => z.FirmaId == IdentityManager.ClientId && z.TechDaten.Geloescht == false).Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 =z.Anzeigename }).ToList();
            // Choice 0 goes first and stands for external stages, which GetData reads as external
            // or without a site.
            z.Insert(0, new WritableTuple<int, string> (0, "Extern"));
            Standortfilter.Count = z.Count;
            Standortfilter.AuswahlList = z.ToArray();

            // Site filters already placed in the report still hold the old list, so each one gets
            // the new list as well.
            var Standortfilter2 = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == Standortfilter.FilterID).ToArray();
            foreach (var fil in Standortfilter2)
            {
                fil.AuswahlList = z;
                // A selection that is no longer among the loaded IDs, such as a deleted address,
                // falls back to 0 (Extern).
                if (!z.Where(k => k.Item1 == fil.Selected).Any())
                {
                    fil.Selected = 0;
                }
                fil.Changed(nameof(BerichtsmodulAuswahlFilter.AuswahlListe));
                fil.Changed(nameof(BerichtsmodulAuswahlFilter.Selected));
            }

        }

        /// <summary>
        /// Each switch controls one column in GetData and is saved as one character, in this order.
        /// </summary>
        public bool IsRealerZeitraumSichtbar { get; set; }
        public bool IsGeplanterZeitraumSichtbar { get; set; }
        public bool IsStandortSichtbar { get; set; }
        public bool IsNotizenSichtbar { get; set; }
        public bool IsStatusSichtbar { get; set; }

        protected override void DeSerializePropertys(string modul)
        {
            // The string needs at least five characters, or an IndexOutOfRangeException is thrown.
            // Any character other than '1' reads as off.
            IsRealerZeitraumSichtbar = modul[0] == '1';
            IsGeplanterZeitraumSichtbar = modul[1] == '1';
            IsStandortSichtbar = modul[2] == '1';
            IsNotizenSichtbar = modul[3] == '1';
            IsStatusSichtbar = modul[4] == '1';
        }

        protected override string SerializePropertys()
        {
            // The order must match DeSerializePropertys. For example, real period and status on
            // with the rest off gives "10001".
            return (IsRealerZeitraumSichtbar ? "1" : "0") + (IsGeplanterZeitraumSichtbar ? "1" : "0") +
                         (IsStandortSichtbar ? "1" : "0") + (IsNotizenSichtbar ? "1" : "0") + (IsStatusSichtbar ? "1" : "0");
        }

        /// <summary>
        /// This matches the element type of the array that GetData returns.
        /// </summary>
        public override Type GetDataType => typeof(DataClass);

        /// <summary>
        /// The stages of the report's participation that the filters let through (the real period's begin or end,
        /// creation or change in the period, the sites chosen with 0 for external, the states chosen), earliest
        /// first; each column only where switched on.
        /// </summary>
        public override System.Collections.IEnumerable GetData(data.QlDataContext db)
        {
            // The ID is copied to a local so the query expression holds its value rather than
            // reading the Report member.
            var tvId = Report.TvID;
            var query = db.TeilnahmeverlaufsStufen.Where(s => s.TechDaten.Geloescht == false && s.TeilnahmeverlaufID == tvId);
            // The selectors are passed in the order real begin, real end, created, changed,
            // together with 1, the ID of the date mode filter.
            query = GetZeitraumQuery(query, 1, s => s.RealerZeitraum.Von, s => s.RealerZeitraum.Bis, s => s.TechDaten.ErstelltDatum, s => s.TechDaten.GeaendertDatum);
            var standorte = Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 3).Select(f => f.Selected).ToArray();
            // If no site filter is placed, stages at every site pass.
            if (standorte.Any())
            {
                var ohneStandort = standorte.Contains(0);
                // For example, choices {0, 7} keep stages that are external or have no site, plus
                // non-external stages at site 7.
                query = query.Where(s => (ohneStandort && (s.IstExtern || s.StandortID == null)) || (!s.IstExtern && s.StandortID != null && standorte.Contains(s.StandortID.Value)));
            }
            // Only status filters with a choice made count. If there are none, every status
            // passes.
            var status = Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 4 && f.IstSelected).Select(f => f.Selected).ToArray();
            if (status.Any()) query = query.Where(s => status.Contains(s.Status));

            // The switches are copied to locals so the in-memory projection below reads fixed
            // values.
            bool real = IsRealerZeitraumSichtbar, geplant = IsGeplanterZeitraumSichtbar, standort = IsStandortSichtbar, notizen = IsNotizenSichtbar, statusSichtbar = IsStatusSichtbar;
            // Sorting and Take(CalculateRows) run in the query, and the first Select limits the
            // columns read. ToArray runs the query, and the second Select builds the rows in
            // memory, setting hidden columns to null.
            return query.OrderBy(s => s.RealerZeitraum.Von).ThenBy(s => s.GeplanterZeitraum.Von).Take(CalculateRows)
                .Select(s => new { Bezeichnung = s.Auftragsstufe.Bezeichnung, s.RealerZeitraum, s.GeplanterZeitraum, s.IstExtern, Standort = s.Standort.Anzeigename, s.Bemerkungen, s.Status })
                .ToArray()
                .Select(s => new DataClass
                {
                    Bezeichnung = s.Bezeichnung,
                    RealerZeitraum = real ? s.RealerZeitraum : null,
                    GeplanterZeitraum = geplant ? s.GeplanterZeitraum : null,
                    Standort = standort ? (s.IstExtern || s.Standort == null ? "Extern" : s.Standort) : null,
                    Notizen = notizen ? s.Bemerkungen : null,
                    StatusInt = s.Status,
                    Show_RealerZeitraum = real,
                    Show_GeplanterZeitraum = geplant,
                    Show_Standort = standort,
                    Show_Notizen = notizen,
                    Show_Status = statusSichtbar
                }).ToArray();
        }

        /// <summary>
        /// This is one report row: hidden columns are null, and the Show_ flags carry the switch
        /// values.
        /// </summary>
        public class DataClass
        {
            public string Bezeichnung { get; set; }
            public data.ValueTypeClasses.ZeitraumType RealerZeitraum { get; set; }
            public data.ValueTypeClasses.ZeitraumType GeplanterZeitraum { get; set; }
            public string Standort { get; set; }
            public string Notizen { get; set; }
            /// <summary>
            /// This field is filled even when the status column is switched off; Show_Status
            /// carries that switch.
            /// </summary>
            public int? StatusInt;
            public string Status
            {
                // A null StatusInt gives "kein Status". Otherwise the number is cast to
                // Teilnahmestatus and its description is shown.
                get { return StatusInt == null ? "kein Status" : ((Teilnahmestatus)StatusInt).GetEnumDescription(true); }
            }

            public bool Show_RealerZeitraum { get; set; }
            public bool Show_GeplanterZeitraum { get; set; }
            public bool Show_Standort { get; set; }
            public bool Show_Notizen { get; set; }
            public bool Show_Status { get; set; }
        }

    }
