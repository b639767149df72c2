/*
 * Builds the "Ablaufplanung" report section: it lists the planned measures of one participation
 * progress (the report's TvID), narrowed and ordered by the filters the user has set. LoadNewData
 * must run before users pick from the competence filter, because it replaces that filter's
 * placeholder choice list with the current competences. GetData then composes one database query
 * from the date-mode, period, status and marking filters, loads at most CalculateRows rows, and
 * projects them into DataClass rows with hidden columns set to null. The four column-visibility
 * flags are kept as a four-character "1"/"0" string by the serialize pair.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Microsoft.EntityFrameworkCore;
using Priletra.life.data;
using Priletra.life.data.ValueTypeClasses;
using Raldero.Types.Enums;
using Priletra.life.Enumerations;
using Priletra.life.Identity;
using Priletra.life.RAL;
using Raldero.Infrastructure;
using Priletra.life.data.EntityClasses;

namespace Priletra.life;

/// <summary>
/// One report module; the four Is…Sichtbar flags decide which columns GetData fills, and
/// IsStatusSichtbar also changes which measures are returned.
/// </summary>
public class BerichtMassnahmeplanungModule(BerichtsmodulGruppe gruppe) : Berichtsmodul(gruppe)
{
    public override string ModulBezeichnung { get; set; } = "Ablaufplanung";
    public override string ModulBezeichnungIntern { get; set; } = "Ablaufplanung";

    public bool IsZeitraumSichtbar { get; set; } = true;
    public bool IsKompetenzSichtbar { get; set; } = true;
    public bool IsStatusSichtbar { get; set; } = true;

    /// <summary>
    /// GetData finds filters by these IDs (2 for date mode, 4 for competence, 5 for status), so
    /// renumbering an entry breaks that lookup. The competence entry starts with a single "Nicht
    /// geladen" placeholder until LoadNewData runs.
    /// </summary>
    protected override IEnumerable<FilterDescriptor> PossibleFilter { get; set; } =
    [
        new FilterDescriptor(1){ Bezeichnung = "Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig=true },
        new CountFilterDiscriptor(2){ Bezeichnung = "Datumsfilterart", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, Count=6, AuswahlList =
        [
            new WritableTuple<int, string>(0,"Beginn im Zeitraum"),
            new WritableTuple<int, string>(1,"Ende im Zeitraum"),
            new WritableTuple<int, string>(2,"Teilweise im Zeitraum"),
            new WritableTuple<int, string>(3,"Vollständig im Zeitraum"),
            new WritableTuple<int, string>(4,"Erstellt im Zeitraum"),
            new WritableTuple<int, string>(5,"Geändert im Zeitraum"),
        ]},
        new FilterDescriptor(3){ Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false},
        new CountFilterDiscriptor(4) { Bezeichnung = "Kompetenz", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, AuswahlList = [new(0,"Nicht geladen")], Count=1, ModulAbhängig=true},
        new CountFilterDiscriptor(5) { Bezeichnung = "Status", Filtertype = typeof(BerichtsmodulEnumAuswahlFilter), Singelton = false, EnumType=typeof(MassnahmePlanungStatus), Count= typeof(MassnahmePlanungStatus).GetEnumValues().Length -1,ModulAbhängig=true},
        new FilterDescriptor(6){ Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true},
        ];

    public bool IsBemerkungSichtbar { get; set; }

    /// <summary>
    /// Reads one character per flag in the order Zeitraum, Kompetenz, Status, Bemerkung; "1010"
    /// gives Zeitraum and Status visible. A string shorter than four characters throws
    /// IndexOutOfRangeException.
    /// </summary>
    protected override void DeSerializePropertys(string modul)
    {
        this.IsZeitraumSichtbar = modul[0] == '1';
        this.IsKompetenzSichtbar = modul[1] == '1';
        this.IsStatusSichtbar = modul[2] == '1';
        this.IsBemerkungSichtbar = modul[3] == '1';
    }

    /// <summary>
    /// Must keep the same character order as DeSerializePropertys, or stored settings reload into
    /// the wrong flags.
    /// </summary>
    protected override string SerializePropertys()
    {
        return
            (this.IsZeitraumSichtbar ? "1" : "0") +
            (this.IsKompetenzSichtbar ? "1" : "0") +
            (this.IsStatusSichtbar ? "1" : "0") +
            (this.IsBemerkungSichtbar ? "1" : "0");
    }

    public override Type GetDataType => typeof(DataClass);

    /// <summary>
    /// Loads the non-deleted competences, ordered by Reihenfolge and then ID, as (ID, name) pairs.
    /// It stores them on the descriptor so new filter instances get them, then pushes them into
    /// every existing competence filter instance.
    /// </summary>
    public override void LoadNewData(data.QlDataContext db)
    {
        var kompetenzfilter = this.PossibleFilter.OfType<CountFilterDiscriptor>().Where(f => f.FilterID == 4).FirstOrDefault();
        var auswahlList = db.Kompetenzen.Where(z => (z.MandantID == null || z.MandantID == IdentityManager.ClientId != false) && z.TechDaten.Geloescht == false).OrderBy(z => z.Reihenfolge).ThenBy(z => z.ID)
            .Select(z => new WritableTuple<int, string>() { Item1 = z.ID, Item2 = z.Bezeichnung }).ToArray();
        kompetenzfilter.Count = auswahlList.Length;
        kompetenzfilter.AuswahlList = auswahlList;

        var filter = this.Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == kompetenzfilter.FilterID).ToArray();
        for (var i = 0; i < filter.Length; i++)
        {
            filter[i].AuswahlList = auswahlList;
            // A stored selection whose competence no longer exists is reset to 0, which GetData
            // treats as "no competence selected".
            if (!auswahlList.Where(k => k.Item1 == filter[i].Selected).Any())
            {
                filter[i].Selected = 0;
            }
            // Both change notifications are raised for every instance, even when Selected kept its
            // value.
            filter[i].Changed("AuswahlListe");
            filter[i].Changed("Selected");
        }
    }

    /// <summary>
    /// Returns null when no report is attached. The date filters only narrow the query when a bound
    /// is set, so a period with just Von or just Bis works as an open-ended range.
    /// </summary>
    public override System.Collections.IEnumerable GetData(data.QlDataContext db)
    {
        var zeitraumFilter = (this.Filter.OfType<BerichtsmodulZeitraumfilter>().FirstOrDefault());
        var markierungenFilter = (this.Filter.OfType<BerichtsmodulMarkierungsfilter>().FirstOrDefault());
        // Yields 0 when no competence filter instance has a selection, because FirstOrDefault on
        // an int sequence returns 0.
        var kompetenzfilter = (this.Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 4 && f.Selected != 0).Select(f => f.Selected).FirstOrDefault());
        // With no date-mode filter instance this is also 0, so the default mode is "Beginn im
        // Zeitraum".
        var filterart = (this.Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 2).Select(f => f.Selected).FirstOrDefault());
        var isStatusSichtbar = this.IsStatusSichtbar;
        // This is a deferred sequence and is never null. Only its Any() call decides whether
        // status filtering applies.
        var statusFilter = (this.Filter.OfType<BerichtsmodulEnumAuswahlFilter>().Where(f => f.FilterID == 5 && f.IstSelected).Select(f => (MassnahmePlanungStatus)f.Selected));

        if (this.Report == null)
        {
            return null;
        }
        var kompetenzen = db.Kompetenzen.Where(z => (z.MandantID == null || z.MandantID == IdentityManager.ClientId == true) && z.TechDaten.Geloescht == false).OrderBy(z => z.Reihenfolge).ThenBy(z => z.ID);
        var kompetenzIds = kompetenzen.Select(z => new { z.ID });

        var massnahmen = db.MassnahmeplanungTn.Include(m => m.Kompetenz).Where(z => z.TechDaten.Geloescht == false && z.TeilnahmeverlaufID == this.Report.TvID);
        // Modes 0 and 1 check a single date against both bounds: mode 0 uses the measure's start
        // and mode 1 uses its end.
        if ((zeitraumFilter?.Zeitraum?.Von ?? null) != null && (filterart == 0))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Von >= zeitraumFilter.Zeitraum.Von || (m.Zeitraum.Von == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis ?? null) != null && (filterart == 0))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Von <= zeitraumFilter.Zeitraum.Bis || (m.Zeitraum.Von == null && zeitraumFilter.Zeitraum.Bis == null)); }

        if ((zeitraumFilter?.Zeitraum?.Von ?? null) != null && (filterart == 1))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Bis >= zeitraumFilter.Zeitraum.Von || (m.Zeitraum.Bis == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis ?? null) != null && (filterart == 1))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Bis <= zeitraumFilter.Zeitraum.Bis || (m.Zeitraum.Bis == null && zeitraumFilter.Zeitraum.Bis == null)); }

        // For "Teilweise" the measure must end on or after the period start and begin on or before
        // the period end. With 01.03–31.03 and a measure 15.02–10.03, both checks pass, so the measure is kept.
        if ((zeitraumFilter?.Zeitraum?.Von ?? null) != null && (filterart == 2))
        { massnahmen = massnahmen.Where(m => (m.Zeitraum.Bis >= zeitraumFilter.Zeitraum.Von) || (m.Zeitraum.Von == null && m.Zeitraum.Bis == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis ?? null) != null && (filterart == 2))
        { massnahmen = massnahmen.Where(m => (m.Zeitraum.Von <= zeitraumFilter.Zeitraum.Bis) || (m.Zeitraum.Von == null && m.Zeitraum.Bis == null && zeitraumFilter.Zeitraum.Bis == null)); }

        // "Vollständig" needs the whole measure inside the period. With 01.03–31.03, a measure
        // from 05.03 to 20.03 is kept, and one from 25.02 to 10.03 is dropped by the Von check.
        if ((zeitraumFilter?.Zeitraum?.Von) != null && (filterart == 3))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Von >= zeitraumFilter.Zeitraum.Von || (m.Zeitraum.Von == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis) != null && (filterart == 3))
        { massnahmen = massnahmen.Where(m => m.Zeitraum.Bis <= zeitraumFilter.Zeitraum.Bis || (m.Zeitraum.Bis == null && zeitraumFilter.Zeitraum.Bis == null)); }

        if ((zeitraumFilter?.Zeitraum?.Von) != null && (filterart == 4))
        { massnahmen = massnahmen.Where(m => m.TechDaten.ErstelltDatum >= zeitraumFilter.Zeitraum.Von || (m.TechDaten.ErstelltDatum == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis) != null && (filterart == 4))
        { massnahmen = massnahmen.Where(m => m.TechDaten.ErstelltDatum <= zeitraumFilter.Zeitraum.Bis || (m.TechDaten.ErstelltDatum == null && zeitraumFilter.Zeitraum.Bis == null)); }

        if ((zeitraumFilter?.Zeitraum?.Von) != null && (filterart == 5))
        { massnahmen = massnahmen.Where(m => m.TechDaten.GeaendertDatum >= zeitraumFilter.Zeitraum.Von || (m.TechDaten.GeaendertDatum == null && zeitraumFilter.Zeitraum.Von == null)); }
        if ((zeitraumFilter?.Zeitraum?.Bis) != null && (filterart == 5))
        { massnahmen = massnahmen.Where(m => m.TechDaten.GeaendertDatum <= zeitraumFilter.Zeitraum.Bis || (m.TechDaten.GeaendertDatum == null && zeitraumFilter.Zeitraum.Bis == null)); }

        // When the status column is hidden, measures with status Neu or with no status are always
        // removed, whether or not a status selection exists. When it is visible, a selection keeps
        // only the chosen statuses, and null statuses drop out.
        if (statusFilter != null && statusFilter.Any())
        {
            if (isStatusSichtbar)
            {
                massnahmen = massnahmen.Where(m => m.Status != null && statusFilter.Contains((MassnahmePlanungStatus)m.Status));
            }
            else
            {
                massnahmen = massnahmen.Where(m => m.Status != null && statusFilter.Contains((MassnahmePlanungStatus)m.Status) && m.Status != (int)MassnahmePlanungStatus.Neu);
            }
        }
        else
        {
            if (!isStatusSichtbar)
            {
                massnahmen = massnahmen.Where(m => m.Status != null && m.Status != (int)MassnahmePlanungStatus.Neu);
            }
        }

        // A measure must carry every selected marking, not just one of them. With IDs {3, 7}, a
        // measure tagged only 3 is removed.
        if (markierungenFilter?.MarkierungsIDs?.Any() ?? false)
        {
            massnahmen = massnahmen.Where(z => markierungenFilter.MarkierungsIDs.All(id => z.Categories.Any(c => c.CategoryID == id)));
        }
        // This database order decides which rows survive Take(CalculateRows). Mode 5 sorts
        // descending, so the most recently changed measures are kept.
        if (filterart == 0 || filterart == 1 || filterart == 2)
        { massnahmen = massnahmen.OrderBy(m => m.Zeitraum.Von); }
        else if (filterart == 3)
        { massnahmen = massnahmen.OrderBy(m => m.Zeitraum.Bis); }
        else if (filterart == 4)
        { massnahmen = massnahmen.OrderBy(m => m.TechDaten.ErstelltDatum); }
        else if (filterart == 5)
        { massnahmen = massnahmen.OrderByDescending(m => m.TechDaten.GeaendertDatum); }


        // When no competence is selected the array stays null, and every measure shows its
        // competence name. Otherwise a name is shown only if the measure's KompetenzID (0 when
        // missing) is in the loaded list of competence IDs.
        int[]? kompetenziDs = kompetenzfilter == 0 ? null : kompetenzIds.Select(z => z.ID).ToArray();
        var isKompetenzSichbar = IsKompetenzSichtbar;
        var isZeitraumSichtbar = IsZeitraumSichtbar;
        var isBemerkungSichtbar = IsBemerkungSichtbar;

        // Take runs in the database. After ToArray, the projection and all later sorting run in
        // memory on the already limited rows.
        var custom = massnahmen.Take(this.CalculateRows).ToArray().Select(massnahme => new DataClass()
        {
            StatusInt = isStatusSichtbar ? massnahme?.Status : null,
            Thema = massnahme.Thema,
            Zeitraum = isZeitraumSichtbar ? massnahme.Zeitraum : null,
            Kompetenz = isKompetenzSichbar ? (kompetenziDs == null || kompetenziDs.Contains(massnahme.KompetenzID ?? 0) ? massnahme.Kompetenz?.Bezeichnung : null) : null,
            Bemerkung = isBemerkungSichtbar ? massnahme.Bemerkungen : null
        });

        // Orders nulls after every status and compares non-null values by their enum order. Equal
        // values, including two nulls, give 0.
        int StatusCompare(DataClass? d1, DataClass? d2)
        {
            var sdK = d1?.StatusInt ?? null;
            var sdB = d2?.StatusInt ?? null;
            if (sdK == sdB)
            {
                return 0;
            }
            if (sdK == null) return 1;
            if (sdB == null) return -1;
            return ((MassnahmePlanungStatus)sdK).CompareTo((MassnahmePlanungStatus)sdB);
        }

        // In-memory OrderBy is stable, so each later OrderBy becomes the primary key and earlier
        // ones only break ties. Rows are grouped by comparison with Frei (before it, equal, after
        // it or null), then by Beantragt, then by Bewilligt, then by Thema.
        if (this.IsKompetenzSichtbar && this.IsStatusSichtbar && !kompetenzIds.Any())
        {
            return custom.OrderBy(z => z.Thema).OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Bewilligt }))
            .OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Beantragt }))
            .OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Frei }));
        }
        else if (this.IsKompetenzSichtbar && !this.IsStatusSichtbar && !kompetenzIds.Any())
        {
            return custom.OrderBy(z => z.Thema);
        }
        else if (!this.IsKompetenzSichtbar && this.IsStatusSichtbar)
        {
            return custom.OrderBy(z => z.Thema).OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Bewilligt }))
            .OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Beantragt }))
            .OrderBy(z => StatusCompare(z, new DataClass() { StatusInt = (int)MassnahmePlanungStatus.Frei }));
        }
        else if (this.IsZeitraumSichtbar)
        {
            // The start date is the primary key here and Thema breaks ties.
            // Comparer<DateTime?>.Default ranks null below any date, so rows without a period come
            // first.
            return custom.OrderBy(z => z.Thema).OrderBy(z => z.Zeitraum?.Von, Comparer<DateTime?>.Default);
        }
        else
        {
            return custom.OrderBy(z => z.Thema);
        }
    }

    /// <summary>
    /// One output row per measure; a field stays null when its column is hidden.
    /// </summary>
    public class DataClass
    {
        public int? StatusInt;
        public string? Thema { get; set; }
        public ZeitraumType? Zeitraum { get; set; }
        public string? Kompetenz { get; set; }
        /// <summary>
        /// Text shown for the status, "kein Status" when StatusInt is null, otherwise the enum's
        /// description.
        /// </summary>
        public string Status => StatusInt == null ? "kein Status" : EnumFunctions.GetEnumDescription((MassnahmePlanungStatus)StatusInt, true);
        public string? Bemerkung { get; set; }

        public bool Show_Zeitraum { get; set; }
        public bool Show_Kompetenz { get; set; }
        public bool Show_Status { get; set; }
        public bool Show_Bemerkung { get; set; }
        public bool Show_Markierungen { get; set; }
    }
}
