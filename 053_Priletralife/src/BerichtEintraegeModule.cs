using System.Collections;
using Priletra.life.data;
using Priletra.life.data.EntityClasses;
using Priletra.life.data.Extensions;

namespace Priletra.life;

public abstract partial class BerichtEintraegeModule(BerichtsmodulGruppe gruppe) : Berichtsmodul(gruppe)
{
    /// <summary>
    /// Filter IDs 1 to 5 are looked up by number elsewhere in this module family, so topic loading
    /// finds ID 4; keep each ID stable once settings are saved.
    /// </summary>
    protected override IEnumerable<Berichtsmodul.FilterDescriptor> PossibleFilter { get; set; }
        = [
            new Berichtsmodul.FilterDescriptor(1) { Bezeichnung = "Markierungen", Filtertype = typeof(BerichtsmodulMarkierungsfilter), Singelton = true, ModulAbhängig = true },
            new Berichtsmodul.CountFilterDiscriptor(2) { Bezeichnung = "Datumsfilterart", Filtertype = typeof(BerichtsmodulAuswahlFilter), Singelton = false, Count = 3, AuswahlList = [new(0, "Datum im Zeitraum"), new(1, "Erstellt im Zeitraum"), new(2, "Geändert im Zeitraum")] },
            new Berichtsmodul.FilterDescriptor(3) { Bezeichnung = "Zeitraum", Filtertype = typeof(BerichtsmodulZeitraumfilter), Singelton = false },
            new Berichtsmodul.CountFilterDiscriptor(4){Bezeichnung = "Thema", Filtertype = typeof(BerichtsmodulTextAuswahlFilter), TextAuswahlList = ["Nicht geladen"], Singelton = false, Count = 1, ModulAbhängig = true},
            new Berichtsmodul.FilterDescriptor(5) { Bezeichnung = "Anzeige-Tags", Filtertype = typeof(BerichtsmodulAnzeigefilter), Singelton = true }
        ];

    public int Modus { get; set; } = (int)Berichtstyp.All;

    public bool IsStandartEintraegeSichtbar { get; set; } = true;

    public bool IsInterneEintraegeSichtbar { get; set; }

    public bool IsUserSichtbar { get; set; } = true;

    public bool IsPrivateEintraegeSichtbar { get; set; }

    protected override void DeSerializePropertys(string modul)
    {
        // The mode is read as one character, so it stays valid only while every Berichtstyp value
        // used here is a single digit.
        this.Modus = int.Parse(modul[0].ToString());
        this.IsStandartEintraegeSichtbar = modul[1] == '1';
        this.IsInterneEintraegeSichtbar = modul[2] == '1';
        this.IsPrivateEintraegeSichtbar = modul[3] == '1';
        // Older saved strings hold only four characters; when the fifth is absent, the user flag
        // keeps its default of true.
        if (modul.Length > 4) IsUserSichtbar = modul[4] == '1';
    }

    protected override string SerializePropertys()
    {
        // Writes a five-character string such as "21001": mode 2, standard entries shown, internal
        // and private hidden, user shown. Its order must match DeSerializePropertys.
        return this.Modus.ToString() +
                    (this.IsStandartEintraegeSichtbar ? "1" : "0") +
                    (this.IsInterneEintraegeSichtbar ? "1" : "0") +
                    (this.IsPrivateEintraegeSichtbar ? "1" : "0") +
                    (this.IsUserSichtbar ? "1" : "0");
    }

    public override Type GetDataType => typeof(DataClass);

    /// <summary>
    /// Returns null when Modus matches none of the three report types, so callers must handle a
    /// missing result.
    /// </summary>
    public IEnumerable GetDataFromQuery(IQueryable<EintraegeBase> query, QlDataContext db)
    {
        query = GetQueryFromQuery(query, db);

        // The three projections differ only in whether topic and content are filled and flagged
        // for display; the author and date fields are always included.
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

        return null;
    }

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

        public string GeaendertUser
        {
            get
            {
                // A change is shown only when a change date exists and it came from someone other
                // than the creator, so a creator's own later edits show no separate editor.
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
