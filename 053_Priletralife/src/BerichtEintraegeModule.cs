/*
 * Turns a query of entries into the rows of a report section. GetQueryFromQuery narrows it to the
 * report's participation, the visibility kinds that are switched on and the section's filters, and
 * GetDataFromQuery projects the result into DataClass rows according to Modus. SerializePropertys
 * saves Modus and the visibility switches as a short digit string, and DeSerializePropertys reads
 * them back, so both must keep the same character order. The filter IDs declared in PossibleFilter
 * are the ones GetQueryFromQuery looks up by number.
 */
using System.Collections;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;
using Raldero.Types.Enums;

namespace Priletra.life;

public abstract partial class BerichtEintraegeModule(BerichtsmodulGruppe gruppe) : Berichtsmodul(gruppe)
{
    /// <summary>
    /// The IDs are fixed: GetQueryFromQuery reads 1 for markings, 2 for which date to test, 3 for
    /// the period and 4 for topics. The topic list starts as a single placeholder with Count 1.
    /// </summary>
    protected override IEnumerable<Berichtsmodul.FilterDescriptor> PossibleFilter { get; set; }
        = [
            new Berichtsmodul.FilterDescriptor(1) { Bezeichnung = "Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },
            new Berichtsmodul.CountFilterDiscriptor(2) { Bezeichnung = "Datumsfilterart", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, Count = 3, AuswahlList = [new(0, "Datum im Zeitraum"), new(1, "Erstellt im Zeitraum"), new(2, "Geändert im Zeitraum")] },
            new Berichtsmodul.FilterDescriptor(3) { Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false },
            new Berichtsmodul.CountFilterDiscriptor(4){Bezeichnung = "Thema", Filtertype = typeof(BerichtsmodulTextAuswahlFilter), TextAuswahlList = ["Nicht geladen"], Singelton = false, Count = 1, ModulAbhängig = true},
            new Berichtsmodul.FilterDescriptor(5) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true }
        ];

    /// <summary>
    /// Holds a Berichtstyp value and is saved as one character, which fits because the values run
    /// from 0 to 2.
    /// </summary>
    public int Modus { get; set; } = (int)Berichtstyp.All;

    public bool IsStandartEintraegeSichtbar { get; set; } = true;

    public bool IsInterneEintraegeSichtbar { get; set; }

    public bool IsUserSichtbar { get; set; } = true;

    public bool IsPrivateEintraegeSichtbar { get; set; }

    protected override void DeSerializePropertys(string modul)
    {
        // The layout is the Modus digit, then the standard, internal and private flags, then an
        // optional user flag. The string needs at least four characters, and any character other
        // than '1' reads as off.
        this.Modus = int.Parse(modul[0].ToString());
        this.IsStandartEintraegeSichtbar = modul[1] == '1';
        this.IsInterneEintraegeSichtbar = modul[2] == '1';
        this.IsPrivateEintraegeSichtbar = modul[3] == '1';
        // A four-character string leaves IsUserSichtbar unchanged, so a fresh instance keeps its
        // default of true.
        if (modul.Length > 4) IsUserSichtbar = modul[4] == '1';
    }

    protected override string SerializePropertys()
    {
        // Example: Modus All with standard and user on and the rest off gives "21001".
        return this.Modus.ToString() +
                    (this.IsStandartEintraegeSichtbar ? "1" : "0") +
                    (this.IsInterneEintraegeSichtbar ? "1" : "0") +
                    (this.IsPrivateEintraegeSichtbar ? "1" : "0") +
                    (this.IsUserSichtbar ? "1" : "0");
    }

    public override Type GetDataType => typeof(DataClass);

    public IEnumerable GetDataFromQuery(IQueryable<EintraegeBase> query, QlDataContext db)
    {
        query = GetQueryFromQuery(query, db);

        // Each case copies the creation and change data and the date. Title adds the topic,
        // Content adds the text and All adds both, and the Show_ flags tell the layout which
        // columns hold values.
        switch (this.Modus)
        {
            case (int)Berichtstyp.Title:
                return query.Select(e => new DataClass
                {
                    ErstelltUser = e.TechDaten.ErstelltUser,
                    ErstelltDatum = e.TechDaten.ErstelltDatum,
                    GeaendertUserIn = e.TechDaten.GeaendertUser,
                    GeandertDatumIn = e.TechDaten.GeaendertDatum,
                    Datum = e.Datum,
                    Thema = e.Thema,
                    Show_Thema = true,
                    Show_User = this.IsUserSichtbar
                }).Future();
            case (int)Berichtstyp.Content:
                return query.Select(e => new DataClass
                {
                    ErstelltUser = e.TechDaten.ErstelltUser,
                    ErstelltDatum = e.TechDaten.ErstelltDatum,
                    GeaendertUserIn = e.TechDaten.GeaendertUser,
                    GeandertDatumIn = e.TechDaten.GeaendertDatum,
                    Datum = e.Datum,
                    Inhalt = e.Eintrag,
                    Show_Inhalt = true,
                    Show_User = this.IsUserSichtbar
                }).Future();
            case (int)Berichtstyp.All:
                return query.Select(e => new DataClass
                {
                    ErstelltUser = e.TechDaten.ErstelltUser,
                    ErstelltDatum = e.TechDaten.ErstelltDatum,
                    GeaendertUserIn = e.TechDaten.GeaendertUser,
                    GeandertDatumIn = e.TechDaten.GeaendertDatum,
                    Datum = e.Datum,
                    Thema = e.Thema,
                    Show_Thema = true,
                    Inhalt = e.Eintrag,
                    Show_Inhalt = true,
                    Show_User = this.IsUserSichtbar
                }).Future();
        }

        // A Modus outside 0 to 2 yields null instead of rows.
        return null;
    }

    /// <summary>
    /// What a row shows: the topic, the content, or both (one digit in the saved settings).
    /// </summary>
    public enum Berichtstyp
    {
        Title = 0,
        Content = 1,
        All = 2,
    }

    /// <summary>
    /// IDs of the filters above that the sections look up by name.
    /// </summary>
    public enum EnumBerichtsmodulTextfilterFilterID
    {
        Kompetenzen = 4,
    }

    /// <summary>
    /// The entries of the report's participation that the section lets through: the visibility kinds switched on,
    /// the date chosen by filter 2 (entry date, created or changed) within the period of filter 3, the topics of
    /// filter 4 and every marking of filter 1; oldest first.
    /// </summary>
    public IQueryable<EintraegeBase> GetQueryFromQuery(IQueryable<EintraegeBase> query, QlDataContext db)
    {
        var tvId = this.Report.TvID;
        bool standard = this.IsStandartEintraegeSichtbar, intern = this.IsInterneEintraegeSichtbar, privat = this.IsPrivateEintraegeSichtbar;
        // An entry with no visibility set counts as standard. With all three switches off, no
        // entry passes.
        query = query.Where(e => e.TechDaten.Geloescht == false && e.TeilnahmeverlaufID == tvId
            && ((standard && (e.Sichtbarkeit == null || e.Sichtbarkeit == (int)Sichtbarkeit.Standard))
                || (intern && e.Sichtbarkeit == (int)Sichtbarkeit.Intern)
                || (privat && e.Sichtbarkeit == (int)Sichtbarkeit.Privat)));

        // Only the first period filter is used. Without one, or when it yields no period, no date
        // condition is added.
        var zeitraum = this.Filter.OfType<BerichtsmodulZeitraumfilter>().FirstOrDefault()?.GetFilterZeitraum();
        if (zeitraum != null)
        {
            DateTime? von = zeitraum.Von, bis = zeitraum.Bis;
            // The Selected value of filter 2 picks the date: 1 tests the creation date, 2 the
            // change date, and anything else, including 0 when the filter is absent, tests the
            // entry date.
            switch (this.Filter.OfType<BerichtsmodulAuswahlFilter>().Where(f => f.FilterID == 2).Select(f => f.Selected).FirstOrDefault())
            {
                case 1: query = query.Where(e => (von == null || e.TechDaten.ErstelltDatum >= von) && e.TechDaten.ErstelltDatum < bis); break;
                case 2: query = query.Where(e => (von == null || e.TechDaten.GeaendertDatum >= von) && e.TechDaten.GeaendertDatum < bis); break;
                // A missing start leaves the range open below. The end is exclusive, so an entry
                // dated exactly at Bis is left out.
                default: query = query.Where(e => (von == null || e.Datum >= von) && e.Datum < bis); break;
            }
        }

        // Selections from all topic filters are pooled and empty ones are skipped. An entry passes
        // when its topic equals any of them.
        var themen = this.Filter.OfType<BerichtsmodulTextAuswahlFilter>().Where(f => f.FilterID == 4).Select(f => f.Selected).Where(t => !string.IsNullOrEmpty(t)).ToArray();
        if (themen.Any()) query = query.Where(e => themen.Contains(e.Thema));

        // Each distinct marking adds its own condition, so an entry must carry all of them:
        // markings 3 and 7 keep only entries linked to both.
        foreach (var markierung in this.Filter.OfType<BerichtsmodulMarkierungsfilter>().SelectMany(f => f.TagLinks).Select(l => l.CategoryID).Distinct().ToArray())
            query = query.Where(e => e.Categories.Any(c => c.CategoryID == markierung));

        return query.OrderBy(e => e.Datum);
    }

    /// <summary>
    /// One report row. The fields ending in In hold the raw change data that the two computed
    /// properties below pass on.
    /// </summary>
    public class DataClass
    {
        public string Thema { get; set; }
        public string GeaendertUserIn;
        public DateTime? GeandertDatumIn;
        public string Inhalt { get; set; }
        public DateTime Datum { get; set; }
        public bool Show_User { get; set; }
        public bool Show_Thema { get; set; }
        public bool Show_Inhalt { get; set; }
        public bool Show_Markierungen { get; set; }

        public string ErstelltUser { get; set; }
        public DateTime ErstelltDatum { get; set; }

        /// <summary>
        /// Yields the changer only when a change date exists and the changer differs from the
        /// creator, so edits by the creator show no separate name.
        /// </summary>
        public string GeaendertUser
        {
            get
            {
                if (GeandertDatumIn.HasValue && GeaendertUserIn != ErstelltUser) return GeaendertUserIn;
                return null;
            }
        }

        public DateTime? GeandertDatum
        {
            get
            {
                if (GeandertDatumIn.HasValue) return GeandertDatumIn;
                return null;
            }
        }
    }
}
